using System;
using System.Globalization;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// A colour kept as text (a name such as "Red" or a code such as "#FF0000") as a Color; no
    /// text or an unknown one gives the default colour.
    /// </summary>
    public class StringToForeColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (string.IsNullOrWhiteSpace(text))
                return Color.Default;
            try
            {
                return new ColorTypeConverter().ConvertFromInvariantString(text.Trim());
            }
            catch (InvalidOperationException)
            {
                return Color.Default;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
