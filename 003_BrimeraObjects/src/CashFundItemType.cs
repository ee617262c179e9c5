/*
 * Holds the four fixed string codes that classify cash fund items.
 */
namespace Brimera.Objects
{
    public class CashFundItemType
    {
        public const string INIT = "INIT";
        public const string ENCAISSEMENT = "ENCAISSEMENT";
        public const string PRELEVEMENT = "PRELEVEMENT";
        public const string APPORT = "APPORT";
    }
}
