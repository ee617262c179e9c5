/*
 * String codes for operation types, kept as constants so they can be sent or compared as text.
 */
namespace Brimera.Objects
{
    public class CashDroOperationType
    {
        public const string Sell = "4";
        public const string Payment = "3";
        public const string Charge = "1";
        public const string WithDraw = "2";
    }
}
