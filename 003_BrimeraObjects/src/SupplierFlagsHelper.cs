/*
 * Reads and changes the UseCarreFatory bit of an ESupplierFlags value without touching any other
 * bit. Both methods are static and return the result rather than modifying state.
 */
using Brimera.ApplicationObjects;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    public class SupplierFlagsHelper
    {
        public static bool UseCarreFactory(ESupplierFlags xFlags)
        {
            // True when the UseCarreFatory bit is set, whatever other bits are set.
            return (xFlags & ESupplierFlags.UseCarreFatory) == ESupplierFlags.UseCarreFatory;
        }

        public static ESupplierFlags SetUseCarreFactory(ESupplierFlags xFlags, bool value)
        {
            if(value)
            {
                return xFlags | ESupplierFlags.UseCarreFatory;
            }
            else
            {
                // XOR flips the bit, so it is applied only when the bit is already set, which
                // clears it; on a clear bit it would set it instead, so the value is returned as
                // is.
                if(UseCarreFactory(xFlags))
                    return xFlags ^ ESupplierFlags.UseCarreFatory;                
                else
                    return xFlags;
            }
        }
    }
}
