/*
 * Holds eight boolean switches named after current-sales breakdowns by payment type, store,
 * product, area, user, sales type and hour, as a sealed data contract. Each setter returns early
 * when the value is unchanged, so the base class is notified only of real changes. The static
 * Serialize and Deserialize convert an instance to and from a string through ObjectHelper, and
 * ToString reuses Serialize.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CarreCloudCurrentSalesSetting : BaseObject
    {
        /// <summary>
        /// Only the payment-type cash-in and per-store switches default to true; the other six
        /// default to false. DataContractSerializer creates instances without running field
        /// initializers, so with that serializer a member missing from the input would read false
        /// even where the default here is true.
        /// </summary>
        private bool _WithCashInPerPaymentType = true;
        [DataMember]
        public bool WithCashInPerPaymentType
        {
            get
            {
                return _WithCashInPerPaymentType;
            }
            set
            {
                // Returning early keeps a repeated assignment of the same value from raising a
                // change notification.
                if (_WithCashInPerPaymentType == value) return;
                _WithCashInPerPaymentType = value;
                NotifyPropertyChanged("WithCashInPerPaymentType");
            }
        }
        private bool _WithSalesPerStore = true;
        [DataMember]
        public bool WithSalesPerStore
        {
            get
            {
                return _WithSalesPerStore;
            }
            set
            {
                if (_WithSalesPerStore == value) return;
                _WithSalesPerStore = value;
                NotifyPropertyChanged("WithSalesPerStore");
            }
        }
        private bool _WithSalesPerProduct = false;
        [DataMember]
        public bool WithSalesPerProduct
        {
            get
            {
                return _WithSalesPerProduct;
            }
            set
            {
                if (_WithSalesPerProduct == value) return;
                _WithSalesPerProduct = value;
                NotifyPropertyChanged("WithSalesPerProduct");
            }
        }
        private bool _WithSalesPerArea = false;
        [DataMember]
        public bool WithSalesPerArea
        {
            get
            {
                return _WithSalesPerArea;
            }
            set
            {
                if (_WithSalesPerArea == value) return;
                _WithSalesPerArea = value;
                NotifyPropertyChanged("WithSalesPerArea");
            }
        }
        private bool _WithCashInPerUser = false;
        [DataMember]
        public bool WithCashInPerUser
        {
            get
            {
                return _WithCashInPerUser;
            }
            set
            {
                if (_WithCashInPerUser == value) return;
                _WithCashInPerUser = value;
                NotifyPropertyChanged("WithCashInPerUser");
            }
        }
        private bool _WithSalesPerSalesType = false;
        [DataMember]
        public bool WithSalesPerSalesType
        {
            get
            {
                return _WithSalesPerSalesType;
            }
            set
            {
                if (_WithSalesPerSalesType == value) return;
                _WithSalesPerSalesType = value;
                NotifyPropertyChanged("WithSalesPerSalesType");
            }
        }
        private bool _WithSalesPerHour = false;
        [DataMember]
        public bool WithSalesPerHour
        {
            get
            {
                return _WithSalesPerHour;
            }
            set
            {
                if (_WithSalesPerHour == value) return;
                _WithSalesPerHour = value;
                NotifyPropertyChanged("WithSalesPerHour");
            }
        }
        private bool _WithSalesOrderCountPerHour = false;
        [DataMember]
        public bool WithSalesOrderCountPerHour
        {
            get
            {
                return _WithSalesOrderCountPerHour;
            }
            set
            {
                if (_WithSalesOrderCountPerHour == value) return;
                _WithSalesOrderCountPerHour = value;
                NotifyPropertyChanged("WithSalesOrderCountPerHour");
            }
        }
        /// <summary>
        /// A null or empty string yields a new instance with the default switches rather than null,
        /// so callers can use the result directly. Other strings are handed to ObjectHelper.
        /// </summary>
        public static CarreCloudCurrentSalesSetting Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return ObjectHelper.DeserializeObject<CarreCloudCurrentSalesSetting>(dataInJson);
            else
                return new CarreCloudCurrentSalesSetting();
        }

        public static string Serialize(CarreCloudCurrentSalesSetting data)
        {
            return ObjectHelper.SerializeObject(data);
        }

        /// <summary>
        /// Any string conversion of an instance, such as formatting, concatenation or debug
        /// display, produces the full serialized text rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
