/*
 * Reads and writes single flags inside an EProductFlags value, with one static Get/Set pair for
 * each flag. Each Get masks the value with one flag and compares the result to that flag, so it is
 * true only when every bit of that flag is present. Each Set returns a new value and changes
 * nothing in place. Passing true ORs the flag in. Passing false clears the flag with XOR, but only
 * after the matching Get confirms it is set; a value whose flag is already clear comes back
 * unchanged. Callers must store the returned value themselves.
 */
namespace Brimera.Objects
{
    /// <summary>
    /// Stateless helpers: every method works only on the value passed in, so the same pair works
    /// for any product's flags.
    /// </summary>
    public class ProductFlagsHelper
    {
        /// <summary>
        /// Masking keeps only the HasSuppliers bits. For example, a value holding HasSuppliers and
        /// UseFidCoeff masks down to HasSuppliers and returns true, while a value holding only
        /// UseFidCoeff masks to zero and returns false.
        /// </summary>
        public static bool GetHasSuppliers(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.HasSuppliers) == EProductFlags.HasSuppliers;
        }
        /// <summary>
        /// Setting true twice is harmless because OR is idempotent. Setting false is also
        /// idempotent because of the guard below.
        /// </summary>
        public static EProductFlags SetHasSuppliers(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.HasSuppliers;
            }
            else
            {
                // XOR toggles, so on its own it would add the flag to a value that lacked it. The
                // Get check ensures XOR here only ever removes bits that are present, which gives
                // the same result as AND with the complement.
                if (GetHasSuppliers(xFlags)) return xFlags ^ EProductFlags.HasSuppliers;
                else return xFlags;
            }
        }

        public static bool GetUseFidCoeff(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.UseFidCoeff) == EProductFlags.UseFidCoeff;
        }
        /// <summary>
        /// Follows the same guarded OR/XOR pattern as SetHasSuppliers, applied to UseFidCoeff.
        /// </summary>
        public static EProductFlags SetUseFidCoeff(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.UseFidCoeff;
            }
            else
            {
                // The guard keeps a false request from turning UseFidCoeff on when it was already
                // off.
                if (GetUseFidCoeff(xFlags)) return xFlags ^ EProductFlags.UseFidCoeff;
                else return xFlags;
            }
        }

        public static bool GetInvisibleForAutoKb(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.InvisibleForAutoKb) == EProductFlags.InvisibleForAutoKb;
        }
        /// <summary>
        /// Only the InvisibleForAutoKb bits change; every other flag in xFlags passes through
        /// untouched.
        /// </summary>
        public static EProductFlags SetInvisibleForAutoKb(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.InvisibleForAutoKb;
            }
            else
            {
                if (GetInvisibleForAutoKb(xFlags)) return xFlags ^ EProductFlags.InvisibleForAutoKb;
                else return xFlags;
            }
        }

        public static bool GetPrintProductVoucher(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.PrintProductVoucher) == EProductFlags.PrintProductVoucher;
        }
        /// <summary>
        /// The returned value must be assigned back, because the enum argument is a copy.
        /// </summary>
        public static EProductFlags SetPrintProductVoucher(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.PrintProductVoucher;
            }
            else
            {
                if (GetPrintProductVoucher(xFlags)) return xFlags ^ EProductFlags.PrintProductVoucher;
                else return xFlags;
            }
        }

        public static bool GetOffSales(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.OffSales) == EProductFlags.OffSales;
        }
        /// <summary>
        /// Clearing OffSales on a value that never had it returns the input exactly.
        /// </summary>
        public static EProductFlags SetOffSales(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.OffSales;
            }
            else
            {
                if (GetOffSales(xFlags)) return xFlags ^ EProductFlags.OffSales;
                else return xFlags;
            }
        }

        public static bool GetIsModifierRequired(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.IsModifierRequired) == EProductFlags.IsModifierRequired;
        }
        /// <summary>
        /// Uses the same pattern as the other pairs; turning the flag on ORs it in whether or not
        /// it was already set.
        /// </summary>
        public static EProductFlags SetIsModifierRequired(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.IsModifierRequired;
            }
            else
            {
                if (GetIsModifierRequired(xFlags)) return xFlags ^ EProductFlags.IsModifierRequired;
                else return xFlags;
            }
        }

        public static bool GetIsAttachedProduct(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.IsAttachedProduct) == EProductFlags.IsAttachedProduct;
        }
        /// <summary>
        /// The XOR branch runs only when GetIsAttachedProduct has confirmed the bits are set.
        /// </summary>
        public static EProductFlags SetIsAttachedProduct(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.IsAttachedProduct;
            }
            else
            {
                if (GetIsAttachedProduct(xFlags)) return xFlags ^ EProductFlags.IsAttachedProduct;
                else return xFlags;
            }
        }
        public static bool GetIsSendStatusToReady(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.IsSendStatusToReady) == EProductFlags.IsSendStatusToReady;
        }
        /// <summary>
        /// Changes only the IsSendStatusToReady bits and leaves the other flags as they were.
        /// </summary>
        public static EProductFlags SetIsSendStatusToReady(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.IsSendStatusToReady;
            }
            else
            {
                if (GetIsSendStatusToReady(xFlags)) return xFlags ^ EProductFlags.IsSendStatusToReady;
                else return xFlags;
            }
        }
        public static bool GetIsLabelSplitQty(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.IsLabelSplitQty) == EProductFlags.IsLabelSplitQty;
        }
        /// <summary>
        /// Setting false on a value without IsLabelSplitQty returns it unchanged instead of
        /// toggling it on.
        /// </summary>
        public static EProductFlags SetIsLabelSplitQty(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.IsLabelSplitQty;
            }
            else
            {
                if (GetIsLabelSplitQty(xFlags)) return xFlags ^ EProductFlags.IsLabelSplitQty;
                else return xFlags;
            }
        }

        public static bool GetIsVoucherSplitQty(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.IsVoucherSplitQty) == EProductFlags.IsVoucherSplitQty;
        }
        /// <summary>
        /// Same guarded pattern for IsVoucherSplitQty; the argument is never modified in place.
        /// </summary>
        public static EProductFlags SetIsVoucherSplitQty(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.IsVoucherSplitQty;
            }
            else
            {
                if (GetIsVoucherSplitQty(xFlags)) return xFlags ^ EProductFlags.IsVoucherSplitQty;
                else return xFlags;
            }
        }
        public static bool GetPrintLabel(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.PrintLabel) == EProductFlags.PrintLabel;
        }
        /// <summary>
        /// The true branch ORs PrintLabel in, and the false branch clears it only if GetPrintLabel
        /// reports it present.
        /// </summary>
        public static EProductFlags SetPrintLabel(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.PrintLabel;
            }
            else
            {
                if (GetPrintLabel(xFlags)) return xFlags ^ EProductFlags.PrintLabel;
                else return xFlags;
            }
        }
        public static bool GetIsAdjectiveProduct(EProductFlags xFlags)
        {
            return (xFlags & EProductFlags.IsAdjectiveProduct) == EProductFlags.IsAdjectiveProduct;
        }
        /// <summary>
        /// Last pair, handling IsAdjectiveProduct; like the others, it returns a new value that the
        /// caller must keep.
        /// </summary>
        public static EProductFlags SetIsAdjectiveProduct(EProductFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | EProductFlags.IsAdjectiveProduct;
            }
            else
            {
                if (GetIsAdjectiveProduct(xFlags)) return xFlags ^ EProductFlags.IsAdjectiveProduct;
                else return xFlags;
            }
        }
    }
}
