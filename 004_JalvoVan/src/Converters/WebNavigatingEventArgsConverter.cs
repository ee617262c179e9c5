using System;
using System.Globalization;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Hands a command the address a WebView is about to open.
    /// </summary>
    public class WebNavigatingEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as WebNavigatingEventArgs)?.Url;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
