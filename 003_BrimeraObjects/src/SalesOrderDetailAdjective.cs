/*
 * Data contracts for an adjective attached to a sales order detail through SalesOrderDetailId,
 * whose Name, Qty, Index and IsCancelled notify only on a real change, and for a result grouping
 * sales order details under one ProductId.
 */
namespace Brimera.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class SalesOrderDetailAdjective : BaseObject
    {
        public static readonly String FilePrefix = "SODA";

        /// <summary>
        /// The stamp uses local time and is set only here; none of the notifying setters refresh
        /// it. DataContractSerializer skips constructors, so deserialized instances keep the
        /// serialized value.
        /// </summary>
        public SalesOrderDetailAdjective()
        {
            this.xModifiedDate = DateTime.Now;
        }

        [DataMember]
        public Guid SalesOrderDetailId { get; set; }

        [DataMember]
        public string Name
        {
            get { return this._Name; }
            set
            {
                if (this._Name != value)
                {
                    this._Name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }
        private string _Name;
        [DataMember]
        public Int32 Qty
        {
            get { return this._Qty; }
            set
            {
                if (this._Qty != value)
                {
                    this._Qty = value;
                    this.NotifyPropertyChanged("Qty");
                }
            }
        }
        private Int32 _Qty;

        [DataMember]
        public Int32 Index
        {
            get { return this._Index; }
            set
            {
                if (this._Index != value)
                {
                    this._Index = value;
                    this.NotifyPropertyChanged("Index");
                }
            }
        }
        private Int32 _Index;

        [DataMember]
        public Boolean IsCancelled
        {
            get { return this._IsCancelled; }
            set
            {
                if (this._IsCancelled != value)
                {
                    this._IsCancelled = value;
                    this.NotifyPropertyChanged("IsCancelled");
                }
            }
        }
        private Boolean _IsCancelled;

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public Guid SalesOrderDetailAdjectiveId { get; set; }

    }

    [DataContract]
    public class SalesOrderDetailsPerProductIdResult
    {
        /// <summary>
        /// The list starts empty, not null, for instances built in code; deserialized ones carry
        /// whatever the data holds.
        /// </summary>
        public SalesOrderDetailsPerProductIdResult()
        {
            this.SalesOrderDetails = new List<SalesOrderDetail>();
        }

        [DataMember]
        public Guid ProductId { get; set; }

        [DataMember]
        public List<SalesOrderDetail> SalesOrderDetails { get; set; }
    }
}
