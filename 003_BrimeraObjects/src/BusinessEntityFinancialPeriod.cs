/*
 * Holds one named financial period of a business entity as a serializable data contract, with its
 * begin and end dates and a modification timestamp. FinancialPeriod, BeginDate and EndDate raise a
 * change notification through the base class only when the assigned value differs, so assigning
 * the same value again stays silent. BusinessEntityId and xModifiedDate are plain auto-properties
 * and notify nothing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class BusinessEntityFinancialPeriod : BaseObject
    {
        public BusinessEntityFinancialPeriod()
        {
            // Set from local machine time, not UTC, each time the constructor runs.
            xModifiedDate = DateTime.Now;
        }

        [DataMember]
        public Guid BusinessEntityId { get; set; }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        private string _FinancialPeriod;

        [DataMember]
        public string FinancialPeriod
        {
            get
            {
                return this._FinancialPeriod;
            }
            set
            {
                if (this._FinancialPeriod != value)
                {
                    this._FinancialPeriod = value;
                    this.NotifyPropertyChanged("FinancialPeriod");
                }
            }
        }

        private DateTime _BeginDate;

        [DataMember]
        public DateTime BeginDate
        {
            get
            {
                return this._BeginDate;
            }
            set
            {
                if (this._BeginDate != value)
                {
                    this._BeginDate = value;
                    this.NotifyPropertyChanged("BeginDate");
                }
            }
        }

        private DateTime _EndDate;

        [DataMember]
        public DateTime EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if (this._EndDate != value)
                {
                    this._EndDate = value;
                    this.NotifyPropertyChanged("EndDate");
                }
            }
        }
         

        /// <summary>
        /// Static and not a data member, so it is shared by all instances and never serialized with
        /// them.
        /// </summary>
        public static readonly string FilePrefix = "FINP";

    }
}
