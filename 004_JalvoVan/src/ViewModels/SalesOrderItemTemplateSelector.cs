/*
 * Picks the list row template for each SalesOrderItem from its kind flags, returning one of six
 * templates that the view assigns through the properties.
 */
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    public class SalesOrderItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SalesOrderDetailAdjectiveTemplate { get; set; }
        public DataTemplate SalesOrderDetailLevelTemplate { get; set; }
        public DataTemplate SalesOrderLineTemplate { get; set; }
        public DataTemplate SalesOrderDetailTemplate { get; set; }
        public DataTemplate SalesOrderDetailItemTemplate { get; set; }
        public DataTemplate SalesOrderDetailSpecialOfferTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // A hard cast, so any non-SalesOrderItem object throws, while null gets the line
            // template. The flags are tested in a fixed order, so a row with several flags set
            // gets the first matching template. Plain detail is tested after the more specific
            // kinds.
            var soi = (SalesOrderItem)item;
            if (soi == null)
                return SalesOrderLineTemplate;
            else if (soi.IsSalesOrderDetailAdjective)
                return SalesOrderDetailAdjectiveTemplate;
            else if (soi.IsSalesOrderDetailLevel)
                return SalesOrderDetailLevelTemplate;
            else if (soi.IsSalesOrderDetailItem)
                return SalesOrderDetailItemTemplate;
            else if (soi.IsSalesOrderDetailSpecialOffer)
                return SalesOrderDetailSpecialOfferTemplate;
            else if (soi.IsSalesOrderDetail)
                return SalesOrderDetailTemplate;
            else
                return SalesOrderLineTemplate;
        }
    }
}
