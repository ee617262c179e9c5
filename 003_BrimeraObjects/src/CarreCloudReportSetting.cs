/*
 * Holds five boolean switches named after cash-in, cash-control, per-store, tax and sales-detail
 * reports, as a sealed data contract. The setters notify through the base class only on a real
 * change of value. The static Serialize and Deserialize convert an instance to and from a string
 * through ObjectHelper, and ToString returns that same serialized text.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CarreCloudReportSetting : BaseObject
    {
        /// <summary>
        /// The first three switches default to true, and the tax and sales-detail switches default
        /// to false.
        /// </summary>
        private bool _WithCashInPerPaymentTypeReport = true;
        [DataMember]
        public bool WithCashInPerPaymentTypeReport
        {
            get
            {
                return _WithCashInPerPaymentTypeReport;
            }
            set
            {
                // Assigning the current value returns here, so bound listeners see no
                // notification.
                if (_WithCashInPerPaymentTypeReport == value) return;
                _WithCashInPerPaymentTypeReport = value;
                NotifyPropertyChanged("WithCashInPerPaymentTypeReport");
            }
        }
        private bool _WithCashInCashControlPerPaymentTypeReport = true;
        [DataMember]
        public bool WithCashInCashControlPerPaymentTypeReport
        {
            get
            {
                return _WithCashInCashControlPerPaymentTypeReport;
            }
            set
            {
                if (_WithCashInCashControlPerPaymentTypeReport == value) return;
                _WithCashInCashControlPerPaymentTypeReport = value;
                NotifyPropertyChanged("WithCashInCashControlPerPaymentTypeReport");
            }
        }
        private bool _WithSalesPerStoreReport = true;
        [DataMember]
        public bool WithSalesPerStoreReport
        {
            get
            {
                return _WithSalesPerStoreReport;
            }
            set
            {
                if (_WithSalesPerStoreReport == value) return;
                _WithSalesPerStoreReport = value;
                NotifyPropertyChanged("WithSalesPerStoreReport");
            }
        }
        private bool _WithTaxReport = false;
        [DataMember]
        public bool WithTaxReport
        {
            get
            {
                return _WithTaxReport;
            }
            set
            {
                if (_WithTaxReport == value) return;
                _WithTaxReport = value;
                NotifyPropertyChanged("WithTaxReport");
            }
        }
        private bool _WithSalesDetailReport = false;
        [DataMember]
        public bool WithSalesDetailReport
        {
            get
            {
                return _WithSalesDetailReport;
            }
            set
            {
                if (_WithSalesDetailReport == value) return;
                _WithSalesDetailReport = value;
                NotifyPropertyChanged("WithSalesDetailReport");
            }
        }
        /// <summary>
        /// Null or empty input returns a new instance with the defaults above (three switches on,
        /// two off) instead of null, so a missing stored value reads as those defaults.
        /// </summary>
        public static CarreCloudReportSetting Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return ObjectHelper.DeserializeObject<CarreCloudReportSetting>(dataInJson);
            else
                return new CarreCloudReportSetting();
        }

        public static string Serialize(CarreCloudReportSetting data)
        {
            return ObjectHelper.SerializeObject(data);
        }

        /// <summary>
        /// Gives the same text as Serialize(this), so an instance shown or concatenated as a string
        /// appears in serialized form.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
