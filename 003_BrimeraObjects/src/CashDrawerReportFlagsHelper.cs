/*
 * Tests and sets single bits of an ECashDrawerReportFlags value, the type CashDrawerReport casts
 * its int xFlags to. Getters mask one bit and compare; setters return a copy with that bit ORed in
 * and leave the other bits unchanged, so callers must store the result.
 */
namespace Brimera.Objects
{
    public class CashDrawerReportFlagsHelper
    {
        public static bool GetIsPmsOK(ECashDrawerReportFlags xFlags)
        {
            return (xFlags & ECashDrawerReportFlags.IsPmsOK) == ECashDrawerReportFlags.IsPmsOK;
        }

        public static ECashDrawerReportFlags SetIsPmsOK(ECashDrawerReportFlags xFlags)
        {
            return xFlags | ECashDrawerReportFlags.IsPmsOK;
        }

        public static bool GetIsCashFundInitOK(ECashDrawerReportFlags xFlags)
        {
            return (xFlags & ECashDrawerReportFlags.IsCashFundInitOK) == ECashDrawerReportFlags.IsCashFundInitOK;
        }

        public static ECashDrawerReportFlags SetIsCashFundInitOK(ECashDrawerReportFlags xFlags)
        {
            return xFlags | ECashDrawerReportFlags.IsCashFundInitOK;
        }
    }
}
