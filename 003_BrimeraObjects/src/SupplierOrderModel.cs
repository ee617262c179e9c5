/*
 * Serializable pairing of one supplier order header with a list of its lines, plus a result code
 * and a message. It also exposes two computed quantity checks over the lines, which are not
 * serialized.
 */
using System.Collections.Generic;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SupplierOrderModel : BaseObject
    {
        [DataMember]
        public SupplierOrder SupplierOrder { get; set; }

        [DataMember]
        public List<SupplierOrderLine> SupplierOrderLines { get; set; }

        [DataMember]
        public int ResultCode { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }

        public double TotalQty
        {
            get
            {
                // A null list gives 0. The line quantities are summed as doubles, so 2 + 1.5 + 0
                // gives 3.5. A null element in the list throws NullReferenceException.
                double qty = 0;
                if (SupplierOrderLines != null)
                {
                    foreach (SupplierOrderLine sol in SupplierOrderLines)
                    {
                        qty += sol.Qty;
                    }
                }

                return qty;
            }
        }

        public bool HasQty
        {
            get
            {
                // Stops at the first line whose Qty is not zero. Negative quantities count, so
                // lines of 1 and -1 give true even though TotalQty is 0. A null or empty list
                // gives false.
                bool hasQty = false;
                if(SupplierOrderLines != null)
                {
                    foreach (SupplierOrderLine sol in SupplierOrderLines)
                    {
                        if (sol.Qty != 0)
                        {
                            hasQty = true;
                            break;
                        }
                    }
                }

                return hasQty;
            }
        }
    }
}
