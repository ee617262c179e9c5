using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Multi-binding of (list, index): the list's item at that index, or null when the index is
    /// out of the list.
    /// </summary>
    public class ConverterListToscItem : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[0] is IList list) || !(values[1] is int index))
                return null;
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
