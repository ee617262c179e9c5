/*
 * Product options as a [Flags] set: each of the twelve flags owns one bit, from 1 up to 2048, so a
 * value of 9 means HasSuppliers plus PrintProductVoucher.
 */
using System;

namespace Brimera.Objects
{
    [Flags]
    public enum EProductFlags
    {
        None = 0,
        HasSuppliers = 1 << 0,
        UseFidCoeff = 1 << 1,
        InvisibleForAutoKb = 1 << 2,
        PrintProductVoucher = 1 << 3,
        OffSales = 1 << 4,
        IsModifierRequired = 1 << 5,
        IsAttachedProduct = 1 << 6,
        IsSendStatusToReady = 1 << 7,
        IsLabelSplitQty = 1 << 8,
        IsVoucherSplitQty = 1 << 9,
        PrintLabel = 1 << 10,
        IsAdjectiveProduct = 1 << 11
    }
}
