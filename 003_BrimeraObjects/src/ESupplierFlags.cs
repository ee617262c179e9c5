/*
 * Supplier flags as bits; UseCarreFatory is bit 0 (value 1), and None clears it.
 */
using System;

namespace Brimera.Objects
{
    [Flags]
    public enum ESupplierFlags
    {
        None = 0,
        UseCarreFatory = 1 << 0
    }
}
