/*
 * Turns a level number into a header label, with a null level giving empty text.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Header text of a course level (a "suite"): 2 gives "Suite 2".
    /// </summary>
    public class LevelToLevelNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without this check, a null would convert to 0 and show "Suite 0".
            if (value == null)
                return string.Empty;
            // Convert.ToInt32 rounds a fractional value, so 2.6 gives "Suite 3".
            return "Suite " + System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
