/*
 * Maps a stock level, given as a boxed EStockLevel or as its int, to the background colour of a
 * badge.
 */
using System;
using System.Globalization;
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Background of a product's stock badge: no stock follow-up transparent, normal light green,
    /// low orange, out of stock red.
    /// </summary>
    public class StockLevelToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Color.Transparent;

            // Converting to int first accepts both the enum and its number.
            // ProductItemHolder.StockLevel gives EStockLevel.Null for an empty cell, and that
            // value falls through to the default case.
            switch ((EStockLevel)System.Convert.ToInt32(value, CultureInfo.InvariantCulture))
            {
                case EStockLevel.Normal:
                    return Color.LightGreen;
                case EStockLevel.Low:
                    return Color.Orange;
                case EStockLevel.OutOfStock:
                    return Color.Red;
                // Any level not listed, including an unknown number, stays transparent, so no
                // badge shows.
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
