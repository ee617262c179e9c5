/*
 * Flattens one sales order detail and its adjectives into a list of ViewItem rows. The detail row
 * comes first, then one row per adjective in list order, and each row keeps a reference back to
 * the detail. GetItemId picks the identifier of whatever the row represents.
 */
using System;
using System.Collections.Generic;

namespace Brimera.Objects.Models.ModelViews
{
    public class AdjectiveSalesOrderDetailModel
    {
        public Guid SalesOrderDetailId { get; set; }

        public double Qty { get; set; }

        public string Name { get; set; }

        public IEnumerable<ViewItem> ToViewItems()
        {
            var items = new List<ViewItem>();
            items.Add(new ViewItem(this, EViewItemType.SalesOrderDetail, null));

            // Requires SalesOrderDetailAdjectives to be non-null. It starts as an empty list, so a
            // detail with no adjectives yields a single row.
            foreach (var salesOrderDetailAdjective in this.SalesOrderDetailAdjectives)
            {
                items.Add(new ViewItem(this, EViewItemType.SalesOrderDetailAdjective, salesOrderDetailAdjective));
            }

            return items;
        }

        public List<AdjectiveSalesOrderDetailAdjectiveModel> SalesOrderDetailAdjectives { get; set; }
            = new List<AdjectiveSalesOrderDetailAdjectiveModel>();
    }

    public class ViewItem
    {
        public ViewItem(AdjectiveSalesOrderDetailModel model, EViewItemType type, AdjectiveSalesOrderDetailAdjectiveModel salesOrderDetailAdjective)
        {
            Type = type;
            Model = model;
            SalesOrderDetailAdjective = salesOrderDetailAdjective;
        }

        public EViewItemType Type { get; set; }

        public bool IsSalesOrderDetail => Type == EViewItemType.SalesOrderDetail;

        public bool IsSalesOrderDetailAdjective => Type == EViewItemType.SalesOrderDetailAdjective;

        public AdjectiveSalesOrderDetailModel Model { get; set; }

        public AdjectiveSalesOrderDetailAdjectiveModel SalesOrderDetailAdjective { get; set; }

        /// <summary>
        /// Adjective rows return the adjective's id, and every other type falls back to the parent
        /// detail's id. For a detail with two adjectives, the three rows give the detail id, then
        /// each adjective id.
        /// </summary>
        public Guid GetItemId()
        {
            if(IsSalesOrderDetailAdjective)
            {
                return SalesOrderDetailAdjective.SalesOrderDetailAdjectiveId;
            }
            else
            {
                return Model.SalesOrderDetailId;
            }
        }
    }
}
