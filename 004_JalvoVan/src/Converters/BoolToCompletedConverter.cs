using System;
using System.Globalization;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Text colour of a set's counts: green once the set is complete, red while choices are
    /// missing.
    /// </summary>
    public class BoolToCompletedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? Color.Green : Color.Red;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
