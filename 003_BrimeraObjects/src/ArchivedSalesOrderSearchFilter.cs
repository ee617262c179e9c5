using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Filter criteries for search archived sales orders
    /// </summary>
    [DataContract]
    public class ArchivedSalesOrderSearchFilter : BaseObject
    {
        /// <summary>
        /// Bill number
        /// </summary>
        [DataMember]
        public string BillNumber { get; set; }

        /// <summary>
        /// Receipt number
        /// </summary>
        [DataMember]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Customer login
        /// </summary>
        [DataMember]
        public string CustomerLogin { get; set; }

        /// <summary>
        /// Customer information name
        /// </summary>
        [DataMember]
        public string CustomerInformation { get; set; }

        /// <summary>
        /// The beginning of the range of date of closing
        /// </summary>
        [DataMember]
        public DateTime BeginClosedDate { get; set; }

        /// <summary>
        /// The end of the range of date of closing
        /// </summary>
        [DataMember]
        public DateTime EndClosedDate { get; set; }

        /// <summary>
        /// Range of sum for orders
        /// </summary>
        [DataMember]
        public decimal? MinTotalDue { get; set; }

        /// <summary>
        /// Ranger od sum for orders
        /// </summary>
        [DataMember]
        public decimal? MaxTotalDue { get; set; }

        /// <summary>
        /// Payment details
        /// </summary>
        [DataMember]
        public string PaymentDetails { get; set; }

        /// <summary>
        /// Nlme of searching product
        /// </summary>
        [DataMember]
        public string ProductName { get; set; }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>
        /// Instance of copy
        /// </returns>
        public ArchivedSalesOrderSearchFilter Clone()
        {
            // Copies only the ten search properties declared here; nothing inherited from
            // BaseObject is carried over. A property added to this class must also be added here,
            // or the copy silently keeps its default.
            var item = new ArchivedSalesOrderSearchFilter()
            {
                BeginClosedDate = BeginClosedDate,
                CustomerInformation = CustomerInformation,
                CustomerLogin = CustomerLogin,
                EndClosedDate = EndClosedDate,
                MaxTotalDue = MaxTotalDue,
                MinTotalDue = MinTotalDue,
                PaymentDetails = PaymentDetails,
                ProductName = ProductName,
                ReceiptNumber = ReceiptNumber,
                BillNumber = BillNumber
            };

            // The copy is shallow in effect: strings, dates and nullable decimals are immutable
            // values, so changing the copy's fields never alters the original, and a null
            // MinTotalDue or MaxTotalDue stays null rather than becoming zero.
            return item;
        }
    }
}
