/*
 * Tests, sets and clears the IsSuspended bit of an EPosMachineFlags value; each method returns a
 * new flags value and leaves every other bit as it was.
 */
namespace Brimera.Objects
{
    public class PosMachineFlagHelper
    {
        public static bool GetIsSuspended(EPosMachineFlags xFlags)
        {
            return (xFlags & EPosMachineFlags.IsSuspended) == EPosMachineFlags.IsSuspended;
        }
        public static EPosMachineFlags SetIsSuspended(EPosMachineFlags xFlags, bool value)
        {
            if (value == true)
            {
                return xFlags | EPosMachineFlags.IsSuspended;
            }
            else
            {
                // XOR toggles the bit, so it runs only when the bit is already set; on a clear bit
                // XOR would turn suspension on instead of leaving it off.
                if (GetIsSuspended(xFlags) == true)
                    return xFlags ^ EPosMachineFlags.IsSuspended;
                else
                    return xFlags;
            }
        }
    }
}
