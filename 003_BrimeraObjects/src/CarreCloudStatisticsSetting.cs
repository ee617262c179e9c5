/*
 * Holds two boolean switches, named after top-product rankings by sales amount and by quantity,
 * both on by default. Setters notify through the base class only when a value changes, and the
 * static methods convert an instance to and from a string through ObjectHelper, with ToString
 * giving the serialized text.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CarreCloudStatisticsSetting : BaseObject
    {
        private bool _WithTopSalesPerProduct = true;
        [DataMember]
        public bool WithTopSalesPerProduct
        {
            get
            {
                return _WithTopSalesPerProduct;
            }
            set
            {
                if (_WithTopSalesPerProduct == value) return;
                _WithTopSalesPerProduct = value;
                NotifyPropertyChanged("WithTopSalesPerProduct");
            }
        }

        private bool _WithTopQtyPerProduct = true;
        [DataMember]
        public bool WithTopQtyPerProduct
        {
            get
            {
                return _WithTopQtyPerProduct;
            }
            set
            {
                if (_WithTopQtyPerProduct == value) return;
                _WithTopQtyPerProduct = value;
                NotifyPropertyChanged("WithTopQtyPerProduct");
            }
        }

        /// <summary>
        /// Null or empty input yields a new instance with both switches on rather than null, so
        /// callers always get a usable object.
        /// </summary>
        public static CarreCloudStatisticsSetting Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return ObjectHelper.DeserializeObject<CarreCloudStatisticsSetting>(dataInJson);
            else
                return new CarreCloudStatisticsSetting();
        }

        public static string Serialize(CarreCloudStatisticsSetting data)
        {
            return ObjectHelper.SerializeObject(data);
        }

        /// <summary>
        /// Any string conversion of an instance produces the ObjectHelper text rather than the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
