/*
 * Holds three width values and two string arrays as a data contract that round-trips through JSON
 * text via ObjectHelper. Each setter changes its field and raises a change notification only when
 * the new value differs, so assigning the same value again notifies nothing. Deserialize turns
 * null or empty text into a fresh instance with the default widths. Serialize and ToString produce
 * the same JSON text.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CarreCloudStockSetting : BaseObject
    {
        /// <summary>
        /// These initial widths (100, 120 and 100 for TotalWidth) apply to instances created with
        /// new, including the one Deserialize returns for empty input.
        /// </summary>
        private double _StockWidth = 100d;
        [DataMember]
        public double StockWidth
        {
            get { return _StockWidth; }
            set
            {
                if (_StockWidth != value)
                {
                    _StockWidth = value;
                    NotifyPropertyChanged(nameof(StockWidth));
                }
            }
        }
        private double _ProductNameWidth = 120d;
        [DataMember]
        public double ProductNameWidth
        {
            get { return _ProductNameWidth; }
            set
            {
                if (_ProductNameWidth != value)
                {
                    _ProductNameWidth = value;
                    NotifyPropertyChanged(nameof(ProductNameWidth));
                }
            }
        }
        private double _TotalWidth = 100d;
        [DataMember]
        public double TotalWidth
        {
            get { return _TotalWidth; }
            set
            {
                if (_TotalWidth != value)
                {
                    _TotalWidth = value;
                    NotifyPropertyChanged(nameof(TotalWidth));
                }
            }
        }
        private string[] _ProductCategoryNames;
        [DataMember]
        public string[] ProductCategoryNames
        {
            get { return _ProductCategoryNames; }
            set
            {
                // Arrays are compared by reference: a new array with identical contents still
                // notifies, and changing elements in place notifies nothing.
                if (_ProductCategoryNames != value)
                {
                    _ProductCategoryNames = value;
                    NotifyPropertyChanged(nameof(ProductCategoryNames));
                }
            }
        }
        private string[] _ProductSubCategoryNames;
        [DataMember]
        public string[] ProductSubCategoryNames
        {
            get { return _ProductSubCategoryNames; }
            set
            {
                if (_ProductSubCategoryNames != value)
                {
                    _ProductSubCategoryNames = value;
                    NotifyPropertyChanged(nameof(ProductSubCategoryNames));
                }
            }
        }
        /// <summary>
        /// Only null and "" take the default path; whitespace-only text is passed on to
        /// ObjectHelper.
        /// </summary>
        public static CarreCloudStockSetting Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return ObjectHelper.DeserializeObject<CarreCloudStockSetting>(dataInJson);
            return new CarreCloudStockSetting();
        }
        public static string Serialize(CarreCloudStockSetting data)
        {
            return ObjectHelper.SerializeObject(data);
        }
        /// <summary>
        /// String conversion yields the full serialized content, so concatenating or logging an
        /// instance writes its JSON.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
