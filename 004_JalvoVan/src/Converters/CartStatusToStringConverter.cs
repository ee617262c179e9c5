/*
 * Turns a cart status into the French word shown in the order list; a null status gives empty
 * text.
 */
using System;
using System.Globalization;
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.Converters
{
    /// <summary>
    /// Status of an online cart (the order's ESalesStatus, or its int) as a word for the list.
    /// </summary>
    public class CartStatusToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            // Going through Convert.ToInt32 lets the binding pass either a boxed ESalesStatus or a
            // plain number; for example, a boxed ESalesStatus.Closed gives "Terminée".
            var status = (ESalesStatus)System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
            switch (status)
            {
                case ESalesStatus.Started:
                    return "En attente";
                case ESalesStatus.EDITING:
                    return "En cours";
                case ESalesStatus.Processing:
                    return "En préparation";
                case ESalesStatus.PendingPayment:
                    return "A payer";
                case ESalesStatus.PaymentReceived:
                    return "Payée";
                case ESalesStatus.Closed:
                    return "Terminée";
                case ESalesStatus.Canceled:
                    return "Annulée";
                // A status without a label here shows its enum name, and a number outside the enum
                // shows as its digits, so any status still shows some text.
                default:
                    return status.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
