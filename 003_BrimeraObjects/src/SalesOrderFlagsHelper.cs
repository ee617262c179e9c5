/*
 * Static helpers that test, set and clear single members of an ESalesOrderFlags value. Every
 * method takes the flags by value and returns a result, so callers must assign the returned value
 * back. A test is true only when all bits of the named member are present. Clearing uses XOR, but
 * only after the matching test passes, so clearing a member that is absent returns the input
 * unchanged. Members differ in what they offer: some have a test, a set and a clear, some take a
 * bool that picks set or clear, and some have only a test or only a set.
 */
namespace Brimera.Objects
{
    public class SalesOrderFlagsHelper
    {
        /// <summary>
        /// Masks xFlags with the member and compares against the member, so other bits never affect
        /// the answer.
        /// </summary>
        public static bool IsStockProcessed(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.IsStockProcessed) == ESalesOrderFlags.IsStockProcessed;
        }

        /// <summary>
        /// OR leaves every other bit alone, and setting an already-set member returns the same
        /// value, so repeated calls are harmless.
        /// </summary>
        public static ESalesOrderFlags SetIsStockProcessed(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.IsStockProcessed;
        }

        /// <summary>
        /// XOR alone toggles: with the member absent, xFlags ^ IsStockProcessed would add it. The
        /// test guard makes this a true clear, and an absent member comes back as is.
        /// </summary>
        public static ESalesOrderFlags RemoveIsStockProcessed(ESalesOrderFlags xFlags)
        {
            if (IsStockProcessed(xFlags)) return xFlags ^ ESalesOrderFlags.IsStockProcessed;
            else return xFlags;
        }

        /// <summary>
        /// The same test, set and guarded clear as the stock-processed trio, applied to
        /// IsCustomerAccountProcessed.
        /// </summary>
        public static bool IsCustomerAccountProcessed(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.IsCustomerAccountProcessed) == ESalesOrderFlags.IsCustomerAccountProcessed;
        }

        public static ESalesOrderFlags SetIsCustomerAccountProcessed(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.IsCustomerAccountProcessed;
        }

        public static ESalesOrderFlags RemoveIsCustomerAccountProcessed(ESalesOrderFlags xFlags)
        {
            if (IsCustomerAccountProcessed(xFlags)) return xFlags ^ ESalesOrderFlags.IsCustomerAccountProcessed;
            else return xFlags;
        }

        /// <summary>
        /// CheckPurge has a test and a clear here but no setter.
        /// </summary>
        public static bool ContainsCheckPurgeFlag(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.CheckPurge) == ESalesOrderFlags.CheckPurge;
        }
        /// <summary>
        /// The guard keeps XOR from turning CheckPurge on when it was off.
        /// </summary>
        public static ESalesOrderFlags RemoveCheckPurgeFlag(ESalesOrderFlags xFlags)
        {
            if (ContainsCheckPurgeFlag(xFlags)) return xFlags ^ ESalesOrderFlags.CheckPurge;
            else return xFlags;
        }

        /// <summary>
        /// Pms has a test and a setter but no clear.
        /// </summary>
        public static bool Pms(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.Pms) == ESalesOrderFlags.Pms;
        }

        public static ESalesOrderFlags SetPms(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.Pms;
        }

        public static bool GetIsPmsOK(ESalesOrderFlags xFlags)
        {
            // True only when every bit of IsPmsOK is set, independent of the Pms bit.
            return (xFlags & ESalesOrderFlags.IsPmsOK) == ESalesOrderFlags.IsPmsOK;
        }

        /// <summary>
        /// ORs in the IsPmsOK member and leaves other bits as they are. No clear is offered for
        /// IsPmsOK.
        /// </summary>
        public static ESalesOrderFlags SetIsPmsOK(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.IsPmsOK;
        }

        /// <summary>
        /// CustomerOptionsGenerated has a test and a setter only.
        /// </summary>
        public static bool CustomerOptionsGenerated(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.CustomerOptionsGenerated) == ESalesOrderFlags.CustomerOptionsGenerated;
        }

        public static ESalesOrderFlags SetCustomerOptionsGenerated(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.CustomerOptionsGenerated;
        }

        public static bool ContainsCustomerOptions(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.ContainsCustomerOptions) == ESalesOrderFlags.ContainsCustomerOptions;
        }

        public static bool ContainsWebPayment(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.ContainsWebPayment) == ESalesOrderFlags.ContainsWebPayment;
        }

        /// <summary>
        /// Tests the IsWebReceiptSent member. The matching setter is SetIsWebReceiptSent below.
        /// </summary>
        public static bool ContainsIsWebReceiptSent(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.IsWebReceiptSent) == ESalesOrderFlags.IsWebReceiptSent;
        }

        /// <summary>
        /// This setter and the next two only add bits. Their members have no clear in this class.
        /// </summary>
        public static ESalesOrderFlags SetContainsCustomerOptions(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.ContainsCustomerOptions;
        }

        public static ESalesOrderFlags SetContainsWebPayment(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.ContainsWebPayment;
        }

        public static ESalesOrderFlags SetIsWebReceiptSent(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.IsWebReceiptSent;
        }

        public static ESalesOrderFlags SetIsFidProcessed(ESalesOrderFlags xFlags)
        {
            return xFlags | ESalesOrderFlags.IsFidProcessed;
        }

        /// <summary>
        /// Uses IsFidProcessed, which is declared further down. Declaration order within a C# class
        /// does not matter.
        /// </summary>
        public static ESalesOrderFlags RemoveIsFidProcessed(ESalesOrderFlags xFlags)
        {
            if (IsFidProcessed(xFlags)) return xFlags ^ ESalesOrderFlags.IsFidProcessed;
            else return xFlags;
        }

        public static bool IsFidProcessed(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.IsFidProcessed) == ESalesOrderFlags.IsFidProcessed;
        }

        public static bool ContainsGiftCard(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.ContainsGiftCard) == ESalesOrderFlags.ContainsGiftCard;
        }

        /// <summary>
        /// The bool chooses the direction. When true, the member is ORed in. When false, it is
        /// cleared only if present. For example, SetContainsGiftCard(f, false) on an f without the
        /// bit returns f untouched rather than toggling the bit on.
        /// </summary>
        public static ESalesOrderFlags SetContainsGiftCard(ESalesOrderFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | ESalesOrderFlags.ContainsGiftCard;
            }
            else
            {
                if (ContainsGiftCard(xFlags)) return xFlags ^ ESalesOrderFlags.ContainsGiftCard;
                else return xFlags;
            }
        }

        public static bool ContainsProductVouchers(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.ContainsProductVouchers) == ESalesOrderFlags.ContainsProductVouchers;
        }

        /// <summary>
        /// Same bool-driven set-or-clear as SetContainsGiftCard, for ContainsProductVouchers.
        /// </summary>
        public static ESalesOrderFlags SetContainsProductVouchers(ESalesOrderFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | ESalesOrderFlags.ContainsProductVouchers;
            }
            else
            {
                if (ContainsProductVouchers(xFlags)) return xFlags ^ ESalesOrderFlags.ContainsProductVouchers;
                else return xFlags;
            }
        }
        public static bool ContainsPrintLabels(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.ContainsPrintLabels) == ESalesOrderFlags.ContainsPrintLabels;
        }
        /// <summary>
        /// Same bool-driven set-or-clear pattern, for ContainsPrintLabels.
        /// </summary>
        public static ESalesOrderFlags SetContainsPrintLabels(ESalesOrderFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | ESalesOrderFlags.ContainsPrintLabels;
            }
            else
            {
                if (ContainsPrintLabels(xFlags)) return xFlags ^ ESalesOrderFlags.ContainsPrintLabels;
                else return xFlags;
            }
        }
        public static bool CarreFid(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.CarreFid) == ESalesOrderFlags.CarreFid;
        }

        /// <summary>
        /// Same bool-driven set-or-clear pattern, for CarreFid.
        /// </summary>
        public static ESalesOrderFlags SetCarreFid(ESalesOrderFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | ESalesOrderFlags.CarreFid;
            }
            else
            {
                if (CarreFid(xFlags)) return xFlags ^ ESalesOrderFlags.CarreFid;
                else return xFlags;
            }
        }
        public static bool CarreCentralizer(ESalesOrderFlags xFlags)
        {
            return (xFlags & ESalesOrderFlags.CarreCentralizer) == ESalesOrderFlags.CarreCentralizer;
        }

        /// <summary>
        /// Same bool-driven set-or-clear pattern, for CarreCentralizer.
        /// </summary>
        public static ESalesOrderFlags SetCarreCentralizer(ESalesOrderFlags xFlags, bool value)
        {
            if (value)
            {
                return xFlags | ESalesOrderFlags.CarreCentralizer;
            }
            else
            {
                if (CarreCentralizer(xFlags)) return xFlags ^ ESalesOrderFlags.CarreCentralizer;
                else return xFlags;
            }
        }

    }
}
