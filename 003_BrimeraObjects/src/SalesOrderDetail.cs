/*
 * Defines integer constants that pack a detail's kind into bit fields, plus SalesOrderItem, a
 * wrapper whose Type picks which one of its six reference properties carries the entry. GetItemId
 * and GetQty read that one property for the current Type and fall back to fixed values for the
 * rest.
 */
namespace Brimera.Objects
{
    using System;
    using Newtonsoft.Json;

    public class SalesOrderSeparator
    {
    }

    public class SalesOrderDetailSalesOrderDetailAdjective
    {
        public SalesOrderDetailSalesOrderDetailAdjective(string name)
        {
            Name = name;
        }

        public String Name { get; set; }
    }

    /// <summary>
    /// The values step by 0x200 within bits 9 to 11, so they form one three-bit field rather than
    /// independent flags: Package 0x600 equals Set | Compo, and a kind is read by comparing value
    /// &amp; Mask for equality.
    /// </summary>
    public class SalesOrderDetailTypeFlags
    {
        public const Int32 Normal = 0;
        public const Int32 Set = 0x200;
        public const Int32 Compo = 0x400;
        public const Int32 Package = 0x600;
        public const Int32 SpecialOfferSet = 0x800;
        public const Int32 DiscountVoucher = 0xA00;
        public const Int32 SPSet = 0xC00;
        public const Int32 LinkedSet = 0xE00;

        /// <summary>
        /// Mask is 0xE00; ResetMask is 0x7FFFF1FF, which clears those three bits and also the sign
        /// bit.
        /// </summary>
        public const Int32 Mask = LinkedSet | SPSet | DiscountVoucher | SpecialOfferSet | Package | Compo | Set;

        public const Int32 ResetMask = Int32.MaxValue & ~Mask;
    }

    public class SalesOrderDetailCountFlags
    {
        public const Int32 Default = 1;
        public const Int32 Set = 0;
    }

    /// <summary>
    /// Single bits 0x10 and 0x100, outside both type fields, so they combine with either.
    /// </summary>
    public class SalesOrderDetailContainsFlags
    {
        public const Int32 ContainsAdjectives = 0x10;
        public const Int32 ContainsDetails = 0x100;
    }

    public class DetailTypeFlags
    {
        public const Int32 SideDish = 0x1000;
        public const Int32 SetElement = 0x2000;
        /// <summary>
        /// CompoElement is 0x3000, that is SetElement | SideDish, so a bit test for SetElement also
        /// matches compo elements.
        /// </summary>
        public const Int32 CompoElement = SetElement + SideDish;
        public const Int32 WWO = 0x4000;
        public const Int32 PackageElement = 0x5000;
        public const Int32 TaxPartElement = 0x6000;
        public const Int32 SeparatorElement = 0x7000;
        public const Int32 AdjectiveElement = 0x8000;
        public const Int32 RootSalesOrderDetail = 0;// Transaction Detail qui n'est pas un élément de set ou side dish ou produit groupé

        /// <summary>
        /// Mask is 0xF000, the top four of sixteen bits; ResetMask is 0x0FFF, which keeps only the
        /// low twelve bits and so also drops anything above bit 15.
        /// </summary>
        public const Int32 Mask = AdjectiveElement | SeparatorElement | TaxPartElement | PackageElement | WWO | CompoElement | SetElement;

        public const Int32 ResetMask = 0xFFFF & ~Mask;
    }

    public class SalesOrderItem : BaseObject
    {
        public SalesOrderItem()
        {
        }

        public Boolean IsSetDetailElement { get; set; }
        public ESalesOrderItemType Type { get; set; }
        public Boolean IsSalesOrderDetail { get { return Type == ESalesOrderItemType.SalesOrderDetail; } }
        public Boolean IsSalesOrderLine { get { return Type == ESalesOrderItemType.SalesOrderLine; } }
        public Boolean IsSalesOrderDetailItem { get { return Type == ESalesOrderItemType.SalesOrderDetailItem; } }
        public Boolean IsSalesOrderDetailAdjective { get { return Type == ESalesOrderItemType.SalesOrderDetailAdjective; } }
        public Boolean IsSalesOrderDetailSpecialOffer { get { return Type == ESalesOrderItemType.SalesOrderDetailSpecialOffer; } }
        public Boolean IsSalesOrderDetailLevel { get { return Type == ESalesOrderItemType.SalesOrderDetailLevel; } }
        public Guid ProductId { get; set; }

        public SalesOrderDetail SalesOrderDetail { get; set; }
        public SalesOrderLine SalesOrderLine { get; set; }
        public SalesOrderDetailItem SalesOrderDetailItem { get; set; }
        public SalesOrderDetailSpecialOffer SalesOrderDetailSpecialOffer { get; set; }
        public SalesOrderDetailAdjective SalesOrderDetailAdjective { get; set; }
        public SalesOrderDetailLevel SalesOrderDetailLevel { get; set; }

        public ESalesStatus? Status { get; set; }
        public ESendStatus? SendStatus { get; set; }

        /// <summary>
        /// The property matching Type must be set, or reading its id throws; SalesOrderLine and
        /// SalesOrderDetailItem answer with their SalesOrderDetailId, while special offers and any
        /// other type, SalesOrderDetailLevel included, give null.
        /// </summary>
        public Guid? GetItemId()
        {
            if (IsSalesOrderDetail)
                return SalesOrderDetail.SalesOrderDetailId;
            else if (IsSalesOrderLine)
                return SalesOrderLine.SalesOrderDetailId;
            else if (IsSalesOrderDetailAdjective)
                return SalesOrderDetailAdjective.SalesOrderDetailAdjectiveId;
            else if (IsSalesOrderDetailItem)
                return SalesOrderDetailItem.SalesOrderDetailId;
            else if (IsSalesOrderDetailSpecialOffer)
                return null;
            else
                return null;
        }

        /// <summary>
        /// Adjective quantities are integers widened to double; special offers and any other type
        /// count as 1.
        /// </summary>
        public double GetQty()
        {
            if (IsSalesOrderDetail)
                return SalesOrderDetail.Qty;
            else if (IsSalesOrderLine)
                return SalesOrderLine.Qty;
            else if (IsSalesOrderDetailAdjective)
                return SalesOrderDetailAdjective.Qty;
            else if (IsSalesOrderDetailItem)
                return SalesOrderDetailItem.Qty;
            else if (IsSalesOrderDetailSpecialOffer)
                return 1;
            else
                return 1;
        }
    }
}
