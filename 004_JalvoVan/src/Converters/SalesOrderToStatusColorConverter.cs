using System;
using System.Globalization;
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Badge colour of an order in the lists: cancelled red, closed grey, being edited on a
    /// terminal orange, paid or waiting for payment light green, otherwise light blue.
    /// </summary>
    public class SalesOrderToStatusColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is SalesOrder salesOrder))
                return Color.Transparent;

            switch (salesOrder.Status)
            {
                case ESalesStatus.Canceled:
                    return Color.Red;
                case ESalesStatus.Closed:
                case ESalesStatus.Archived:
                    return Color.LightGray;
            }
            if (!string.IsNullOrEmpty(salesOrder.EditPosMachineName))
                return Color.Orange;
            if (salesOrder.Status == ESalesStatus.PendingPayment || salesOrder.Status == ESalesStatus.PaymentReceived)
                return Color.LightGreen;
            return Color.LightBlue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
