/*
 * Each Has method hands the whole ItemsCount to a static predicate on SalesOrderDetail. Each
 * line-type or element-type setter goes through one private helper that clears its mask and then
 * ORs in the new constant. Because each helper clears only its own mask, a detail can carry one
 * line type and one element type at the same time, and setting one never disturbs the other. Every
 * method reads ItemsCount, so a null detail throws NullReferenceException.
 */
using Brimera.Objects;

namespace JalvoVan.Models
{
    /// <summary>
    /// Reads and sets the type flags held in SalesOrderDetail.ItemsCount: the line type
    /// (SalesOrderDetailTypeFlags, bits 9 to 11), the element type (DetailTypeFlags, bits 12 to 15)
    /// and the "contains details" bit. Setting a type replaces the previous type of the same kind
    /// and leaves the other bits as they are.
    /// </summary>
    public static class SalesOrderHelper
    {
        #region Line type

        /// <summary>
        /// Only SPSet, Set and Package line types and the contains-details bit can be read here;
        /// the other line types and every element type have setters but no reader in this class.
        /// </summary>
        public static bool HasSPSetFlag(SalesOrderDetail salesOrderDetail)
        {
            return SalesOrderDetail.ItemsCountHasSPSetFlag(salesOrderDetail.ItemsCount);
        }

        public static bool HasSetFlag(SalesOrderDetail salesOrderDetail)
        {
            return SalesOrderDetail.ItemsCountHasSetFlag(salesOrderDetail.ItemsCount);
        }

        public static bool HasPackageFlag(SalesOrderDetail salesOrderDetail)
        {
            return SalesOrderDetail.ItemsCountHasPackageFlag(salesOrderDetail.ItemsCount);
        }

        public static void SetSPSetFlag(SalesOrderDetail salesOrderDetail)
        {
            SetLineType(salesOrderDetail, SalesOrderDetailTypeFlags.SPSet);
        }

        public static void SetSetFlag(SalesOrderDetail salesOrderDetail)
        {
            SetLineType(salesOrderDetail, SalesOrderDetailTypeFlags.Set);
        }

        public static void SetCompoFlag(SalesOrderDetail salesOrderDetail)
        {
            SetLineType(salesOrderDetail, SalesOrderDetailTypeFlags.Compo);
        }

        public static void SetDiscountVoucherFlag(SalesOrderDetail salesOrderDetail)
        {
            SetLineType(salesOrderDetail, SalesOrderDetailTypeFlags.DiscountVoucher);
        }

        public static void SetPackageFlag(SalesOrderDetail salesOrderDetail)
        {
            SetLineType(salesOrderDetail, SalesOrderDetailTypeFlags.Package);
        }

        public static void SetLinkedSetFlag(SalesOrderDetail salesOrderDetail)
        {
            SetLineType(salesOrderDetail, SalesOrderDetailTypeFlags.LinkedSet);
        }

        private static void SetLineType(SalesOrderDetail salesOrderDetail, int lineType)
        {
            // Clearing before ORing makes the new type replace the old one rather than merge with
            // it: a line holding Set that gets SetPackageFlag ends up holding Package alone, not
            // Set and Package together.
            salesOrderDetail.ItemsCount = (salesOrderDetail.ItemsCount & ~SalesOrderDetailTypeFlags.Mask) | lineType;
        }

        #endregion

        #region Element type

        public static void SetSideDishDetailFlag(SalesOrderDetail salesOrderDetail)
        {
            SetElementType(salesOrderDetail, DetailTypeFlags.SideDish);
        }

        public static void SetSetElementDetailFlag(SalesOrderDetail salesOrderDetail)
        {
            SetElementType(salesOrderDetail, DetailTypeFlags.SetElement);
        }

        public static void SetCompoElementDetailFlag(SalesOrderDetail salesOrderDetail)
        {
            SetElementType(salesOrderDetail, DetailTypeFlags.CompoElement);
        }

        public static void SetPackageElementDetailFlag(SalesOrderDetail salesOrderDetail)
        {
            SetElementType(salesOrderDetail, DetailTypeFlags.PackageElement);
        }

        private static void SetElementType(SalesOrderDetail salesOrderDetail, int elementType)
        {
            // This works the same way as SetLineType but with DetailTypeFlags.Mask, so the
            // line-type bits and the contains-details bit pass through unchanged.
            salesOrderDetail.ItemsCount = (salesOrderDetail.ItemsCount & ~DetailTypeFlags.Mask) | elementType;
        }

        #endregion

        #region Contains details

        public static bool HasContainsDetailsFlag(SalesOrderDetail salesOrderDetail)
        {
            return SalesOrderDetail.ItemsCountHasContainsDetailsFlag(salesOrderDetail.ItemsCount);
        }

        public static void SetContainsDetailsFlag(SalesOrderDetail salesOrderDetail)
        {
            // The bit is only ORed in, so calling this twice changes nothing, and no method in
            // this class clears it again.
            salesOrderDetail.ItemsCount |= SalesOrderDetailContainsFlags.ContainsDetails;
        }

        #endregion
    }
}
