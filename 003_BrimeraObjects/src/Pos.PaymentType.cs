/*
 * Holds the payment-type settings as one JSON-serialisable options object, with defaults for
 * credit notes, card-terminal amount sending, cash-machine mode and a fixed-position barcode
 * layout. Deserialize turns stored JSON back into an instance, and Serialize, which ToString
 * calls, turns it into JSON again. Each stored setting is a field behind a [DataMember] property
 * whose setter raises NotifyPropertyChanged only when the value really changes, so a bound screen
 * refreshes only on real edits. CashAutomateMode is the one value derived from another: it casts
 * CashAutomateModeValue, and that setter also signals CashAutomateMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    #region PaymentTypeOptions
    /// <summary>
    /// Because the class is marked [DataContract], Json.NET writes and reads only the members
    /// marked [DataMember], so CashAutomateMode stays out of the JSON and is rebuilt from
    /// CashAutomateModeValue.
    /// </summary>
    [DataContract]
    public class PaymentTypeOptions : BaseObject
    {
        /// <summary>
        /// Backing fields; each property setter compares against its field and writes it only when
        /// the value differs.
        /// </summary>
        private bool _IsPaymentTypesVisibleOnSalesOrderView;
        private bool _IsPaymentTypesVisibleOnBoulangerie;
        private bool _IsCashInVisibleOnBoulangerie;
        private bool _ShowCustomAmount;
        private bool _SendAmountCBToTpe;
        private bool _SendAmountCB_CRTToTpe;
        private bool _SendAmountAMEXToTpe;
        /// <summary>
        /// Kept as a double, so the setter's inequality check is an exact floating-point
        /// comparison.
        /// </summary>
        private double _CreditNoteValidityInDay;
        private string _CreditNoteConditions;
        private string _CreditNoteForceAcceptCode;
        private bool _CreditNote_PrintVoucher;
        private bool _TR_UseBarcode;
        /// <summary>
        /// The TR_Barcode* integers describe a fixed layout: a total length, and a start and length
        /// for each field read out of the code.
        /// </summary>
        private int _TR_BarcodeLength;
        private int _TR_BarcodeValueStart;
        private int _TR_BarcodeValueLength;
        private int _TR_BarcodeProviderStart;
        private int _TR_BarcodeProviderLength;
        private int _TR_BarcodeYearStart;
        private int _TR_BarcodeYearLength;
        private int _TR_BarcodeLimitMonth;
        private int _TR_BarcodeLimitDay;
        private int _CashAutomateModeValue;
        private bool _IsCashAutomateConfirm;
        private bool _TR_AutoConvertToCreditNote;
        private bool _WEB_FreeSli;

        #region Serialization / Deserialization
        /// <summary>
        /// Null or empty input gives a fresh instance with the constructor defaults, and any other
        /// text goes to Json.NET.
        /// </summary>
        public static PaymentTypeOptions Deserialize(string dataInJson)
        {
            // Json.NET builds the object with the public constructor and then sets only the
            // members found in the JSON, so any setting missing from older stored text keeps its
            // constructor default.
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PaymentTypeOptions>(dataInJson);
            // Reached for null or "", so a caller gets a default object here rather than null.
            return new PaymentTypeOptions();
        }

        /// <summary>
        /// Only [DataMember] members are written, and ToString returns this same text.
        /// </summary>
        public static string Serialize(PaymentTypeOptions data)
        {
            return JsonConvert.SerializeObject(data);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Some defaults go through the public setters and others straight to the fields; the
        /// setters raise change notices even during construction whenever the default differs from
        /// the type default, as with CreditNoteValidityInDay going from 0 to 180.
        /// </summary>
        public PaymentTypeOptions()
        {
            // The credit-note defaults are 180 validity days and a fixed conditions text;
            // CreditNote_PrintVoucher stays false.
            CreditNoteValidityInDay = 180;
            CreditNoteConditions = "UTILISABLE EN UNE SEULE FOIS SUR PRESENTATION DE CE BON";
            ShowCustomAmount = true;
            // SendAmountCBToTpe is the only one of the three terminal flags switched on by
            // default; SendAmountCB_CRTToTpe and SendAmountAMEXToTpe stay false.
            SendAmountCBToTpe = true;
            this._IsPaymentTypesVisibleOnSalesOrderView = false;
            this._IsPaymentTypesVisibleOnBoulangerie = true;
            this._IsCashInVisibleOnBoulangerie = true;
            // Default layout worked through: the value takes 5 places from 11 and ends where the
            // provider (start 16) begins, since 11 + 5 = 16, and the year takes 1 place from 23,
            // so 23 + 1 = 24 equals TR_BarcodeLength.
            this._TR_BarcodeLength = 24;
            this._TR_BarcodeProviderLength = 1;
            this._TR_BarcodeProviderStart = 16;
            this._TR_BarcodeValueLength = 5;
            this._TR_BarcodeValueStart = 11;
            this._TR_BarcodeLimitDay = 5;
            this._TR_BarcodeLimitMonth = 2;
            this._TR_BarcodeYearLength = 1;
            this._TR_BarcodeYearStart = 23;
            // A default is given here, so an instance that never had its own value stored still
            // carries one.
            this._CreditNoteForceAcceptCode = "789";

            // Created here so a new or freshly deserialised instance never holds a null list when
            // the JSON omits it.
            SelectedPaymentTypeIds = new List<Guid>();
        }
        #endregion

        #region Properties
        [DataMember]
        public bool IsPaymentTypesVisibleOnSalesOrderView
        {
            get
            {
                return this._IsPaymentTypesVisibleOnSalesOrderView;
            }
            set
            {
                // Skipping equal values keeps PropertyChanged quiet when a binding writes back a
                // value it just read.
                if (this._IsPaymentTypesVisibleOnSalesOrderView != value)
                {
                    this._IsPaymentTypesVisibleOnSalesOrderView = value;
                    NotifyPropertyChanged("IsPaymentTypesVisibleOnSalesOrderView");
                }
            }
        }

        [DataMember]
        public bool IsPaymentTypesVisibleOnBoulangerie
        {
            get
            {
                return this._IsPaymentTypesVisibleOnBoulangerie;
            }
            set
            {
                if (this._IsPaymentTypesVisibleOnBoulangerie != value)
                {
                    this._IsPaymentTypesVisibleOnBoulangerie = value;
                    NotifyPropertyChanged("IsPaymentTypesVisibleOnBoulangerie");
                }
            }
        }

        [DataMember]
        public bool IsCashInVisibleOnBoulangerie
        {
            get
            {
                return this._IsCashInVisibleOnBoulangerie;
            }
            set
            {
                if (this._IsCashInVisibleOnBoulangerie != value)
                {
                    this._IsCashInVisibleOnBoulangerie = value;
                    NotifyPropertyChanged("IsCashInVisibleOnBoulangerie");
                }
            }
        }

        [DataMember]
        public bool ShowCustomAmount
        {
            get
            {
                return this._ShowCustomAmount;
            }
            set
            {
                if (this._ShowCustomAmount != value)
                {
                    this._ShowCustomAmount = value;
                    NotifyPropertyChanged("ShowCustomAmount");
                }
            }
        }

        [DataMember]
        public bool SendAmountCBToTpe
        {
            get
            {
                return this._SendAmountCBToTpe;
            }
            set
            {
                if (this._SendAmountCBToTpe != value)
                {
                    this._SendAmountCBToTpe = value;
                    NotifyPropertyChanged("SendAmountCBToTpe");
                }
            }
        }

        [DataMember]
        public bool SendAmountCB_CRTToTpe
        {
            get
            {
                return this._SendAmountCB_CRTToTpe;
            }
            set
            {
                if (this._SendAmountCB_CRTToTpe != value)
                {
                    this._SendAmountCB_CRTToTpe = value;
                    NotifyPropertyChanged("SendAmountCB_CRTToTpe");
                }
            }
        }

        [DataMember]
        public bool SendAmountAMEXToTpe
        {
            get
            {
                return this._SendAmountAMEXToTpe;
            }
            set
            {
                if (this._SendAmountAMEXToTpe != value)
                {
                    this._SendAmountAMEXToTpe = value;
                    NotifyPropertyChanged("SendAmountAMEXToTpe");
                }
            }
        }

        [DataMember]
        public double CreditNoteValidityInDay
        {
            get
            {
                return this._CreditNoteValidityInDay;
            }
            set
            {
                // An exact comparison: a value that differs only by floating-point rounding still
                // counts as a change and raises the notice.
                if (this._CreditNoteValidityInDay != value)
                {
                    this._CreditNoteValidityInDay = value;
                    NotifyPropertyChanged("CreditNoteValidityInDay");
                }
            }
        }

        [DataMember]
        public string CreditNoteConditions
        {
            get
            {
                return this._CreditNoteConditions;
            }
            set
            {
                // String inequality in C# compares by content, so assigning an equal string with a
                // different reference raises no notice.
                if (this._CreditNoteConditions != value)
                {
                    this._CreditNoteConditions = value;
                    NotifyPropertyChanged("CreditNoteConditions");
                }
            }
        }

        [DataMember]
        public string CreditNoteForceAcceptCode
        {
            get
            {
                return this._CreditNoteForceAcceptCode;
            }
            set
            {
                if (this._CreditNoteForceAcceptCode != value)
                {
                    this._CreditNoteForceAcceptCode = value;
                    NotifyPropertyChanged("CreditNoteForceAcceptCode");
                }
            }
        }

        [DataMember]
        public bool CreditNote_PrintVoucher
        {
            get
            {
                return this._CreditNote_PrintVoucher;
            }
            set
            {
                if (this._CreditNote_PrintVoucher != value)
                {
                    this._CreditNote_PrintVoucher = value;
                    NotifyPropertyChanged("CreditNote_PrintVoucher");
                }
            }
        }

        /// <summary>
        /// Every TR_* setter follows the same compare-then-notify pattern, and none of them checks
        /// its range against TR_BarcodeLength.
        /// </summary>
        [DataMember]
        public bool TR_UseBarcode
        {
            get
            {
                return _TR_UseBarcode;
            }

            set
            {
                if (this._TR_UseBarcode != value)
                {
                    this._TR_UseBarcode = value;
                    NotifyPropertyChanged("TR_UseBarcode");
                }
            }
        }

        /// <summary>
        /// The sum of a start and a length can go beyond this total, because nothing here checks
        /// the positions against one another.
        /// </summary>
        [DataMember]
        public int TR_BarcodeLength
        {
            get
            {
                return _TR_BarcodeLength;
            }

            set
            {
                if (this._TR_BarcodeLength != value)
                {
                    this._TR_BarcodeLength = value;
                    NotifyPropertyChanged("TR_BarcodeLength");
                }
            }
        }

        [DataMember]
        public int TR_BarcodeValueStart
        {
            get
            {
                return _TR_BarcodeValueStart;
            }

            set
            {
                if (this._TR_BarcodeValueStart != value)
                {
                    this._TR_BarcodeValueStart = value;
                    NotifyPropertyChanged("TR_BarcodeValueStart");
                }
            }
        }

        [DataMember]
        public int TR_BarcodeValueLength
        {
            get
            {
                return _TR_BarcodeValueLength;
            }

            set
            {
                if (this._TR_BarcodeValueLength != value)
                {
                    this._TR_BarcodeValueLength = value;
                    NotifyPropertyChanged("TR_BarcodeValueLength");
                }
            }
        }

        /// <summary>
        /// The provider is one place long by default, right after the value field.
        /// </summary>
        [DataMember]
        public int TR_BarcodeProviderStart
        {
            get
            {
                return _TR_BarcodeProviderStart;
            }

            set
            {
                if (this._TR_BarcodeProviderStart != value)
                {
                    this._TR_BarcodeProviderStart = value;
                    NotifyPropertyChanged("TR_BarcodeProviderStart");
                }
            }
        }

        [DataMember]
        public int TR_BarcodeProviderLength
        {
            get
            {
                return _TR_BarcodeProviderLength;
            }

            set
            {
                if (this._TR_BarcodeProviderLength != value)
                {
                    this._TR_BarcodeProviderLength = value;
                    NotifyPropertyChanged("TR_BarcodeProviderLength");
                }
            }
        }

        /// <summary>
        /// The year is one place long by default, in the last position of the 24-long code.
        /// </summary>
        [DataMember]
        public int TR_BarcodeYearStart
        {
            get
            {
                return _TR_BarcodeYearStart;
            }

            set
            {
                if (this._TR_BarcodeYearStart != value)
                {
                    this._TR_BarcodeYearStart = value;
                    NotifyPropertyChanged("TR_BarcodeYearStart");
                }
            }
        }

        [DataMember]
        public int TR_BarcodeYearLength
        {
            get
            {
                return _TR_BarcodeYearLength;
            }

            set
            {
                if (this._TR_BarcodeYearLength != value)
                {
                    this._TR_BarcodeYearLength = value;
                    NotifyPropertyChanged("TR_BarcodeYearLength");
                }
            }
        }

        /// <summary>
        /// Defaults are 2 for the month limit and 5 for the day limit; this class only stores them
        /// and never uses them itself.
        /// </summary>
        [DataMember]
        public int TR_BarcodeLimitMonth
        {
            get
            {
                return _TR_BarcodeLimitMonth;
            }

            set
            {
                if (this._TR_BarcodeLimitMonth != value)
                {
                    this._TR_BarcodeLimitMonth = value;
                    NotifyPropertyChanged("TR_BarcodeLimitMonth");
                }
            }
        }

        [DataMember]
        public int TR_BarcodeLimitDay
        {
            get
            {
                return _TR_BarcodeLimitDay;
            }

            set
            {
                if (this._TR_BarcodeLimitDay != value)
                {
                    this._TR_BarcodeLimitDay = value;
                    NotifyPropertyChanged("TR_BarcodeLimitDay");
                }
            }
        }

        [DataMember]
        public bool TR_AutoConvertToCreditNote
        {
            get
            {
                return _TR_AutoConvertToCreditNote;
            }

            set
            {
                if (this._TR_AutoConvertToCreditNote != value)
                {
                    this._TR_AutoConvertToCreditNote = value;
                    NotifyPropertyChanged("TR_AutoConvertToCreditNote");
                }
            }
        }

        /// <summary>
        /// Stored as an int so it serialises as a plain number; CashAutomateMode reads it back as
        /// the enum.
        /// </summary>
        [DataMember]
        public int CashAutomateModeValue
        {
            get
            {
                return this._CashAutomateModeValue;
            }
            set
            {
                if (this._CashAutomateModeValue != value)
                {
                    this._CashAutomateModeValue = value;
                    NotifyPropertyChanged("CashAutomateModeValue");
                    // CashAutomateMode has no field of its own, so the change notice for it is
                    // raised here, where its source value changes.
                    NotifyPropertyChanged("CashAutomateMode");
                }
            }
        }

        /// <summary>
        /// Not a [DataMember], so it never appears in the JSON; it is recomputed on every read.
        /// </summary>
        public ECashAutomateMode CashAutomateMode
        {
            get
            {
                // A cast with no range check: a stored number with no named ECashAutomateMode
                // member comes back as that raw number, and the default 0 maps to whichever member
                // has the value 0.
                return (ECashAutomateMode)this.CashAutomateModeValue;
            }
        }

        [DataMember]
        public bool IsCashAutomateConfirm
        {
            get
            {
                return this._IsCashAutomateConfirm;
            }
            set
            {
                if (this._IsCashAutomateConfirm != value)
                {
                    this._IsCashAutomateConfirm = value;
                    NotifyPropertyChanged("IsCashAutomateConfirm");
                }
            }
        }

        /// <summary>
        /// An auto-property with no change notice, so adding or removing ids raises nothing; the
        /// list is saved with the other members.
        /// </summary>
        [DataMember]
        public List<Guid> SelectedPaymentTypeIds { get; set; }

        [DataMember]
        public bool WEB_FreeSli
        {
            get
            {
                return _WEB_FreeSli;
            }

            set
            {
                if (this._WEB_FreeSli != value)
                {
                    this._WEB_FreeSli = value;
                    NotifyPropertyChanged("WEB_FreeSli");
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the JSON form, so code that stores the options through ToString gets text that
        /// Deserialize can read back.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        #endregion

    }


    #endregion

}
