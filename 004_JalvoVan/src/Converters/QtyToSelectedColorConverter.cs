using System;
using System.Globalization;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Border of an option row: green once a quantity is chosen, light grey otherwise.
    /// </summary>
    public class QtyToSelectedColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Color.LightGray;
            return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture) > 0m ? Color.Green : Color.LightGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
