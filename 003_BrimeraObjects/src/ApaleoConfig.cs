/*
 * Carries settings for a remote booking and finance API: base and token addresses, credentials,
 * switches, one charge name and one sub-account id per sales-type code, and a list of tax-code
 * mappings. It round-trips as JSON through Newtonsoft.Json, which honours the DataContract
 * attributes, so only [DataMember] members are written and read, and the computed URL properties
 * and the constant are left out. Callers read endpoint URLs built from Url, the charge name and
 * sub-account id for a sales type, and the mapping row for a POS tax code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Brimera.Common.Web;

namespace Brimera.Objects
{
    [DataContract]
    public class ApaleoConfig : BaseObject
    {
        /// <summary>
        /// TokenName is a constant and not a [DataMember], so it never appears in the serialized
        /// JSON.
        /// </summary>
        public const string TokenName = "Apaleo";

        /// <summary>
        /// PropertyIds is used verbatim as the prefix in GetChargeSubAccountId, so whatever text it
        /// holds is copied in front of every non-empty sub-account id.
        /// </summary>
        [DataMember]
        public string PropertyIds
        {
            get { return _PropertyIds; }
            set
            {
                if (_PropertyIds != value)
                {
                    _PropertyIds = value;
                    NotifyPropertyChanged("PropertyIds");
                }
            }
        }
        private string _PropertyIds;


        /// <summary>
        /// TokenUrl starts with a default from the constructor, and a JSON value, when present,
        /// replaces it during deserialization.
        /// </summary>
        [DataMember]
        public string TokenUrl
        {
            get { return _TokenUrl; }
            set
            {
                if (_TokenUrl != value)
                {
                    _TokenUrl = value;
                    NotifyPropertyChanged("TokenUrl");
                }
            }
        }
        private string _TokenUrl;

        [DataMember]
        public bool PostExternalFolioCharge
        {
            get { return _PostExternalFolioCharge; }
            set
            {
                if (_PostExternalFolioCharge != value)
                {
                    _PostExternalFolioCharge = value;
                    NotifyPropertyChanged("PostExternalFolioCharge");
                }
            }
        }
        private bool _PostExternalFolioCharge;

        /// <summary>
        /// Defaults to "Company" in the constructor, so configs saved without this member read back
        /// with that value.
        /// </summary>
        [DataMember]
        public string ExternalFolioDebitorType
        {
            get { return _ExternalFolioDebitorType; }
            set
            {
                if (_ExternalFolioDebitorType != value)
                {
                    _ExternalFolioDebitorType = value;
                    NotifyPropertyChanged("ExternalFolioDebitorType");
                }
            }
        }
        private string _ExternalFolioDebitorType;


        [DataMember]
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                if (_IsActive != value)
                {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        private bool _IsActive;

        [DataMember]
        public bool IsDetailedFormat
        {
            get { return _IsDetailedFormat; }
            set
            {
                if (_IsDetailedFormat != value)
                {
                    _IsDetailedFormat = value;
                    NotifyPropertyChanged("IsDetailedFormat");
                }
            }
        }
        private bool _IsDetailedFormat;


        /// <summary>
        /// Url is the base for every endpoint built below and is joined with '/' as is. A value
        /// that already ends in a slash gives a doubled slash, and a null Url gives a path that
        /// starts with '/'.
        /// </summary>
        [DataMember]
        public string Url
        {
            get { return _Url; }
            set
            {
                if (_Url != value)
                {
                    _Url = value;
                    NotifyPropertyChanged("Url");
                }
            }
        }
        private string _Url;

        [DataMember]
        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                    NotifyPropertyChanged("UserName");
                }
            }
        }
        private string _UserName;

        [DataMember]
        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password != value)
                {
                    _Password = value;
                    NotifyPropertyChanged("Password");
                }
            }
        }
        private string _Password;

        /// <summary>
        /// ChargeName is the fallback that GetChargeName returns when the sales-type code is not
        /// one of the eight known codes, or when that code's own charge name is null or empty.
        /// </summary>
        [DataMember]
        public string ChargeName
        {
            get { return _ChargeName; }
            set
            {
                if (_ChargeName != value)
                {
                    _ChargeName = value;
                    NotifyPropertyChanged("ChargeName");
                }
            }
        }
        private string _ChargeName;

        /// <summary>
        /// Each per-code charge name from here on is picked by GetChargeName for its matching
        /// sales-type code; null or empty means ChargeName is used instead.
        /// </summary>
        [DataMember]
        public string SPChargeName
        {
            get { return _SPChargeName; }
            set
            {
                if (_SPChargeName != value)
                {
                    _SPChargeName = value;
                    NotifyPropertyChanged("SPChargeName");
                }
            }
        }
        private string _SPChargeName;

        [DataMember]
        public string EMPChargeName
        {
            get { return _EMPChargeName; }
            set
            {
                if (_EMPChargeName != value)
                {
                    _EMPChargeName = value;
                    NotifyPropertyChanged("EMPChargeName");
                }
            }
        }
        private string _EMPChargeName;

        [DataMember]
        public string BARChargeName
        {
            get { return _BARChargeName; }
            set
            {
                if (_BARChargeName != value)
                {
                    _BARChargeName = value;
                    NotifyPropertyChanged("BARChargeName");
                }
            }
        }
        private string _BARChargeName;

        [DataMember]
        public string DIRChargeName
        {
            get { return _DIRChargeName; }
            set
            {
                if (_DIRChargeName != value)
                {
                    _DIRChargeName = value;
                    NotifyPropertyChanged("DIRChargeName");
                }
            }
        }
        private string _DIRChargeName;

        [DataMember]
        public string TERChargeName
        {
            get { return _TERChargeName; }
            set
            {
                if (_TERChargeName != value)
                {
                    _TERChargeName = value;
                    NotifyPropertyChanged("TERChargeName");
                }
            }
        }
        private string _TERChargeName;


        [DataMember]
        public string WEBChargeName
        {
            get { return _WEBChargeName; }
            set
            {
                if (_WEBChargeName != value)
                {
                    _WEBChargeName = value;
                    NotifyPropertyChanged("WEBChargeName");
                }
            }
        }
        private string _WEBChargeName;

        [DataMember]
        public string LIVChargeName
        {
            get { return _LIVChargeName; }
            set
            {
                if (_LIVChargeName != value)
                {
                    _LIVChargeName = value;
                    NotifyPropertyChanged("LIVChargeName");
                }
            }
        }
        private string _LIVChargeName;

        [DataMember]
        public string LIMChargeName
        {
            get { return _LIMChargeName; }
            set
            {
                if (_LIMChargeName != value)
                {
                    _LIMChargeName = value;
                    NotifyPropertyChanged("LIMChargeName");
                }
            }
        }
        private string _LIMChargeName;




        /// <summary>
        /// The setter compares by reference, so adding, removing or editing rows of the current
        /// list raises no notification; only assigning a different list instance does. The field
        /// starts as an empty list, but JSON that carries null for this member sets it to null.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<ApaleoChargeMapping> ChargeMappings
        {
            get { return _ChargeMappings; }
            set
            {
                if (!Object.ReferenceEquals(_ChargeMappings, value))
                {
                    _ChargeMappings = value;
                    NotifyPropertyChanged("ChargeMappings");
                }
            }
        }
        private System.Collections.Generic.List<ApaleoChargeMapping> _ChargeMappings = new List<ApaleoChargeMapping>();


        /// <summary>
        /// Each sales-type code has its own sub-account id, and GetChargeSubAccountId picks one and
        /// prefixes it with PropertyIds. Unlike charge names, there is no shared fallback id.
        /// </summary>
        [DataMember]
        public string SPChargeSubAccountId
        {
            get { return _SPChargeSubAccountId; }
            set
            {
                if (_SPChargeSubAccountId != value)
                {
                    _SPChargeSubAccountId = value;
                    NotifyPropertyChanged("SPChargeSubAccountId");
                }
            }
        }
        private string _SPChargeSubAccountId;

        [DataMember]
        public string EMPChargeSubAccountId
        {
            get { return _EMPChargeSubAccountId; }
            set
            {
                if (_EMPChargeSubAccountId != value)
                {
                    _EMPChargeSubAccountId = value;
                    NotifyPropertyChanged("EMPChargeSubAccountId");
                }
            }
        }
        private string _EMPChargeSubAccountId;

        [DataMember]
        public string BARChargeSubAccountId
        {
            get { return _BARChargeSubAccountId; }
            set
            {
                if (_BARChargeSubAccountId != value)
                {
                    _BARChargeSubAccountId = value;
                    NotifyPropertyChanged("BARChargeSubAccountId");
                }
            }
        }
        private string _BARChargeSubAccountId;

        [DataMember]
        public string DIRChargeSubAccountId
        {
            get { return _DIRChargeSubAccountId; }
            set
            {
                if (_DIRChargeSubAccountId != value)
                {
                    _DIRChargeSubAccountId = value;
                    NotifyPropertyChanged("DIRChargeSubAccountId");
                }
            }
        }
        private string _DIRChargeSubAccountId;

        [DataMember]
        public string TERChargeSubAccountId
        {
            get { return _TERChargeSubAccountId; }
            set
            {
                if (_TERChargeSubAccountId != value)
                {
                    _TERChargeSubAccountId = value;
                    NotifyPropertyChanged("TERChargeSubAccountId");
                }
            }
        }
        private string _TERChargeSubAccountId;

        [DataMember]
        public string WEBChargeSubAccountId
        {
            get { return _WEBChargeSubAccountId; }
            set
            {
                if (_WEBChargeSubAccountId != value)
                {
                    _WEBChargeSubAccountId = value;
                    NotifyPropertyChanged("WEBChargeSubAccountId");
                }
            }
        }
        private string _WEBChargeSubAccountId;

        [DataMember]
        public string LIVChargeSubAccountId
        {
            get { return _LIVChargeSubAccountId; }
            set
            {
                if (_LIVChargeSubAccountId != value)
                {
                    _LIVChargeSubAccountId = value;
                    NotifyPropertyChanged("LIVChargeSubAccountId");
                }
            }
        }
        private string _LIVChargeSubAccountId;

        [DataMember]
        public string LIMChargeSubAccountId
        {
            get { return _LIMChargeSubAccountId; }
            set
            {
                if (_LIMChargeSubAccountId != value)
                {
                    _LIMChargeSubAccountId = value;
                    NotifyPropertyChanged("LIMChargeSubAccountId");
                }
            }
        }
        private string _LIMChargeSubAccountId;

        [DataMember]
        public string ChargeServiceType
        {
            get { return _ChargeServiceType; }
            set
            {
                if (_ChargeServiceType != value)
                {
                    _ChargeServiceType = value;
                    NotifyPropertyChanged("ChargeServiceType");
                }
            }
        }
        private string _ChargeServiceType;


        /// <summary>
        /// Scans ChargeMappings in order and returns the first row whose PosTaxCode equals taxCode
        /// under case-sensitive ordinal equality, or null when none matches. With duplicate codes
        /// the earlier row wins, and a null taxCode matches a row whose PosTaxCode is null.
        /// ChargeMappings must not be null, or the foreach throws.
        /// </summary>
        public ApaleoChargeMapping GetMappingFromTaxCode(string taxCode)
        {
            foreach (var p in ChargeMappings)
            {
                if (p.PosTaxCode == taxCode) return p;
            }

            return null;
        }

        /// <summary>
        /// Sets defaults directly on the backing fields, so no change notifications fire during
        /// construction. Newtonsoft.Json runs this constructor before copying JSON members in, so
        /// members absent from the JSON keep these defaults.
        /// </summary>
        public ApaleoConfig() : base()
        {
            _Url = "https://api.apaleo.com";
            _TokenUrl = "https://identity.apaleo.com/connect/token";
            _ExternalFolioDebitorType = "Company";
        }

        /// <summary>
        /// Null or empty input yields a fresh default config rather than an exception. Any other
        /// text goes to Newtonsoft.Json, and the JSON literal null makes it return null, which
        /// ApaleoSystemConfigurationStateManager replaces with a new config.
        /// </summary>
        public static ApaleoConfig Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ApaleoConfig>(dataInJson);
            else return new ApaleoConfig();
        }
        public static string Serialize(ApaleoConfig data)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// Joins the parts with '/' and trims nothing, so Combine("a", "b/c") gives "a/b/c" and
        /// Combine("a/", "b") gives "a//b". A null part counts as empty.
        /// </summary>
        public static string Combine(params string[] paths)
        {
            return String.Join("/", paths);
        }

        /// <summary>
        /// Computed from Url on every read and not a [DataMember], so it is never serialized and
        /// always follows the current Url.
        /// </summary>
        public string ReservationUrl
        {
            get
            {
                return ApaleoConfig.Combine(Url, "booking/v1/reservations");
            }
        }

        /// <summary>
        /// Like ReservationUrl, this is rebuilt from the current Url on each read.
        /// </summary>
        public string FolioUrl
        {
            get
            {
                return ApaleoConfig.Combine(Url, "finance/v1/folios");
            }
        }

        /// <summary>
        /// folioId is concatenated without escaping, so for folio id F1 the result is Url +
        /// "/finance/v1/folio-actions/F1/close". The charges, payments and refunds builders below
        /// follow the same pattern with their own segments.
        /// </summary>
        public string GetFolioCloseUrl(string folioId)
        {
            return ApaleoConfig.Combine(Url, "finance/v1/folio-actions/"+ folioId + "/close");
        }

        public string GetFolioActionChargesUrl(string folioId)
        {
            return ApaleoConfig.Combine(Url, "finance/v1/folio-actions/" + folioId + "/charges");
        }

        /// <summary>
        /// Payments and refunds use the folios resource rather than folio-actions, with the
        /// external folio id as the path segment.
        /// </summary>
        public string GetFolioPaymentUrl(string externalFolioId)
        {
            return ApaleoConfig.Combine(Url, "finance/v1/folios/" + externalFolioId + "/payments");
        }

        public string GetFolioRefundUrl(string externalFolioId)
        {
            return ApaleoConfig.Combine(Url, "finance/v1/folios/" + externalFolioId + "/refunds");
        }

        /// <summary>
        /// ToString returns the JSON form, which the state manager stores in OpeConfig when it
        /// synchronizes.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Maps one of eight exact, case-sensitive sales-type codes to its own charge name, and any
        /// other code, including null, leaves the result null. A null or empty specific name then
        /// falls back to ChargeName: for code "BAR" with BARChargeName empty and ChargeName "Sale",
        /// the result is "Sale". The result is still null or empty when ChargeName is too.
        /// </summary>
        public string GetChargeName(string salesTypeCode)
        {
            string chargeName = null;

            if (salesTypeCode == "DIR")
            {
                chargeName = DIRChargeName;
            }
            else if (salesTypeCode == "BAR")
            {
                chargeName = BARChargeName;
            }
            else if (salesTypeCode == "SP")
            {
                chargeName = SPChargeName;
            }
            else if (salesTypeCode == "WEB")
            {
                chargeName = WEBChargeName;
            }
            else if (salesTypeCode == "EMP")
            {
                chargeName = EMPChargeName;
            }
            else if (salesTypeCode == "LIM")
            {
                chargeName = LIMChargeName;
            }
            else if (salesTypeCode == "LIV")
            {
                chargeName = LIVChargeName;
            }
            else if (salesTypeCode == "TER")
            {
                chargeName = TERChargeName;
            }

            // IsNullOrEmpty rather than a null check, so an empty string also falls back, while
            // whitespace-only text does not.
            if(string.IsNullOrEmpty(chargeName))
            {
                chargeName = ChargeName;
            }

            return chargeName;
        }

        /// <summary>
        /// Picks the sub-account id for the same eight codes, with no fallback. An unknown code
        /// returns null, and an empty specific id is returned unchanged as the empty string.
        /// </summary>
        public string GetChargeSubAccountId(string salesTypeCode)
        {
            string chargeSubAccountId = null;

            if (salesTypeCode == "DIR")
            {
                chargeSubAccountId = DIRChargeSubAccountId;
            }
            else if (salesTypeCode == "BAR")
            {
                chargeSubAccountId = BARChargeSubAccountId;
            }
            else if (salesTypeCode == "SP")
            {
                chargeSubAccountId = SPChargeSubAccountId;
            }
            else if (salesTypeCode == "WEB")
            {
                chargeSubAccountId = WEBChargeSubAccountId;
            }
            else if (salesTypeCode == "EMP")
            {
                chargeSubAccountId = EMPChargeSubAccountId;
            }
            else if (salesTypeCode == "LIM")
            {
                chargeSubAccountId = LIMChargeSubAccountId;
            }
            else if (salesTypeCode == "LIV")
            {
                chargeSubAccountId = LIVChargeSubAccountId;
            }
            else if (salesTypeCode == "TER")
            {
                chargeSubAccountId = TERChargeSubAccountId;
            }

            // Only a non-empty id gets the prefix: with PropertyIds "P1" and BARChargeSubAccountId
            // "42", code "BAR" yields "P1-42". A null PropertyIds still produces "-42", because
            // string concatenation treats null as empty.
            if (!string.IsNullOrEmpty(chargeSubAccountId))
                chargeSubAccountId = this.PropertyIds + "-" + chargeSubAccountId;

            return chargeSubAccountId;
        }

        [DataMember]
        public string PosCustomerLogin
        {
            get { return _PosCustomerLogin; }
            set
            {
                if (_PosCustomerLogin != value)
                {
                    _PosCustomerLogin = value;
                    NotifyPropertyChanged("PosCustomerLogin");
                }
            }
        }
        private string _PosCustomerLogin;
    }
}
