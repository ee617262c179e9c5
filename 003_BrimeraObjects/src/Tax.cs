using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class Tax : BaseObject
    {
        /// <summary>
        /// Prefix used to name stored tax records; changing it would stop existing stored taxes
        /// from matching.
        /// </summary>
        public static readonly string FilePrefix = "TAX_";

        /// <summary>
        /// Ne pas modifier ces noms, c'est une liste arbitraire mais fermée.
        /// </summary>
        public static readonly string Tax_SS_TVA = "SS TVA";
        /// <summary>
        /// The fixed names are compared exactly and case-sensitively by IsFixedTax, so renaming one
        /// makes stored taxes with the old name no longer count as fixed.
        /// </summary>
        public static readonly string Tax_TVAZERO = "TVAZERO";
        public static readonly string Tax_INTER = "INTER";
        public static readonly string Tax_REDUIT = "REDUIT";
        public static readonly string Tax_NORMAL = "NORMAL";

        public static readonly Guid EmptyTaxId = Guid.Empty;

        #region Static methods

        /// <summary>
        /// True only for one of the five fixed names above; null or any other name returns false.
        /// </summary>
        public static bool IsFixedTax(string taxName)
        {
            if (taxName == Tax_SS_TVA) return true;
            else if (taxName == Tax_TVAZERO) return true;
            else if (taxName == Tax_INTER) return true;
            else if (taxName == Tax_REDUIT) return true;
            else if (taxName == Tax_NORMAL) return true;
            else return false;
        }

        #endregion

        #region Propriétés

        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        /// <summary>
        /// Guid.Empty (EmptyTaxId) marks a tax with no identity; FormattedValue treats it as having
        /// no displayable rate.
        /// </summary>
        [DataMember]
        public Guid TaxId { get; set; }

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { if (_Name != value) { _Name = value; NotifyPropertyChanged("Name"); } }
        }

        private string _AccountingAccountGroupCode;
        [DataMember]
        public string AccountingAccountGroupCode
        {
            get { return _AccountingAccountGroupCode; }
            set { if (_AccountingAccountGroupCode != value) { _AccountingAccountGroupCode = value; NotifyPropertyChanged("AccountingAccountGroupCode"); } }
        }

        private string _Code;
        [DataMember]
        public string Code
        {
            get { return _Code; }
            set
            {
                if (_Code != value) { _Code = value; NotifyPropertyChanged("Code"); }
            }
        }

        private bool _IsActive;
        [DataMember]
        public bool IsActive
        {
            get { return _IsActive; }
            set { if (_IsActive != value) { _IsActive = value; NotifyPropertyChanged("IsActive"); } }
        }

        /// <summary>
        /// Rate as a fraction, 0.2 for 20%, which is what the "P" format in FormattedValue expects.
        /// </summary>
        private double _Value;
        [DataMember]
        public double Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value) { _Value = value; NotifyPropertyChanged("Value"); }
            }
        }

        /// <summary>
        /// Ce champ n'est pas réellement stocké. Il est seulement utilisé dans l'appel HTTP REST pour vérifier si l'acteur qui appelle la fonction
        /// est à jour au niveau de l'enregistrement.
        /// </summary>
        [DataMember]
        public int Version { get; set; }

        #endregion

        #region Constructeurs

        public Tax()
        {
        }

        #endregion

        #region Autres propriétés

        public string FormattedValue
        {
            get
            {
                // No rate is shown for a tax without an id, even if Value is set.
                if (TaxId == Guid.Empty) return null;
                // "P" multiplies by 100 and uses the current culture, so 0.055 shows as about
                // "5.50 %".
                return Value.ToString("P");
            }
        }

        private string _AdditionalInfo;
        /// <summary>
        /// Données complémentaires en format sécurisé
        /// </summary>
        [DataMember]
        public string AdditionalInfo
        {
            get { return _AdditionalInfo; }
            set { if (_AdditionalInfo != value) { _AdditionalInfo = value; NotifyPropertyChanged("AdditionalInfo"); } }
        }

        #endregion
    }
}
