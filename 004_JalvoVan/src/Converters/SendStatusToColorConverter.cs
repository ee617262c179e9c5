using System;
using System.Globalization;
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Dot colour of a line's (or level's) send-to-preparation status, given as ESendStatus or as
    /// its int: not sent orange, requested gold, in preparation blue, ready green, shipped grey.
    /// </summary>
    public class SendStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Color.Transparent;

            switch ((ESendStatus)System.Convert.ToInt32(value, CultureInfo.InvariantCulture))
            {
                case ESendStatus.Undefined:
                    return Color.Orange;
                case ESendStatus.Requested:
                    return Color.Gold;
                case ESendStatus.InPreparation:
                    return Color.DodgerBlue;
                case ESendStatus.Ready:
                    return Color.Green;
                case ESendStatus.Shipped:
                    return Color.Gray;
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
