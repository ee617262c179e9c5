/*
 * Holds one row of a tax-code mapping: a POS tax name and code paired with an ApaleoTaxCode and a
 * SubAccountId, all kept as plain strings. Each property raises a change notification only when
 * the new value differs under string equality, so setting the same text twice notifies once.
 * ApaleoConfig keeps a list of these rows and looks one up by PosTaxCode.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ApaleoChargeMapping : BaseObject
    {

        [DataMember]
        public string PosTaxName
        {
            get { return _PosTaxName; }
            set
            {
                if (_PosTaxName != value)
                {
                    _PosTaxName = value;
                    NotifyPropertyChanged("PosTaxName");
                }
            }
        }
        private string _PosTaxName;

        /// <summary>
        /// PosTaxCode is the key that ApaleoConfig.GetMappingFromTaxCode matches against, using
        /// case-sensitive ordinal string equality.
        /// </summary>
        [DataMember]
        public string PosTaxCode
        {
            get { return _PosTaxCode; }
            set
            {
                if (_PosTaxCode != value)
                {
                    _PosTaxCode = value;
                    NotifyPropertyChanged("PosTaxCode");
                }
            }
        }
        private string _PosTaxCode;


        [DataMember]
        public string ApaleoTaxCode
        {
            get { return _ApaleoTaxCode; }
            set
            {
                if (_ApaleoTaxCode != value)
                {
                    _ApaleoTaxCode = value;
                    NotifyPropertyChanged("ApaleoTaxCode");
                }
            }
        }
        private string _ApaleoTaxCode;

        [DataMember]
        public string SubAccountId
        {
            get { return _SubAccountId; }
            set
            {
                if (_SubAccountId != value)
                {
                    _SubAccountId = value;
                    NotifyPropertyChanged("SubAccountId");
                }
            }
        }
        private string _SubAccountId;
    }
}
