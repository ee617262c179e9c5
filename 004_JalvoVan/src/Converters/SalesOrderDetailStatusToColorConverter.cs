using System;
using System.Globalization;
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Dot colour of an order line's status (ESalesStatus or its int): being edited orange, in
    /// preparation green, closed grey, cancelled red; a new line or no status shows no dot.
    /// </summary>
    public class SalesOrderDetailStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Color.Transparent;

            switch ((ESalesStatus)System.Convert.ToInt32(value, CultureInfo.InvariantCulture))
            {
                case ESalesStatus.EDITING:
                    return Color.Orange;
                case ESalesStatus.Processing:
                    return Color.Green;
                case ESalesStatus.Closed:
                case ESalesStatus.Archived:
                    return Color.Gray;
                case ESalesStatus.Canceled:
                    return Color.Red;
                default:
                    return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
