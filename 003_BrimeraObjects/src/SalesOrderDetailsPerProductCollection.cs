/*
 * Groups the sales order details of one product and exposes their summed quantity for display.
 */
namespace Brimera.Objects {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class SalesOrderDetailsPerProductCollection : BaseObject
    {
        public SalesOrderDetailsPerProductCollection()
        {
            this.SalesOrderDetails = new ObservableCollection<SalesOrderDetail>();
        }

        public Product Product { get; set; }
        public ObservableCollection<SalesOrderDetail> SalesOrderDetails { get; set; }
        public String ProductName
        {
            get
            {
                if (this.Product == null)
                    return null;
                return this.Product.Name;
            }
        }

        /// <summary>
        /// ProductQty is computed, and editing the collection does not notify it, so this is called
        /// after details or their quantities change.
        /// </summary>
        public void RaiseProductQtyChanged()
        {
            NotifyPropertyChanged("ProductQty");
        }

        public Double? ProductQty
        {
            get
            {
                // Null or empty gives null rather than 0, so DefaultIfEmpty never applies;
                // quantities 1.5 and 2 give 3.5.
                if (this.SalesOrderDetails == null || this.SalesOrderDetails.Count == 0)
                    return null;

                return (from it in this.SalesOrderDetails select it.Qty).DefaultIfEmpty(0).Sum();
            }
        }
    }
}
