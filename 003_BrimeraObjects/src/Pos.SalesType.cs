/*
 * Holds the per-sales-type options of the point of sale and the manager that keeps them in a
 * SystemConfigurationState. The manager reads OpeConfig into a SalesTypeOptions the first time it
 * is asked and then keeps that instance, and Synchronize writes that instance back as JSON to
 * OpeConfig and empties TechConfig. SalesTypeOptions stores each setting behind a [DataMember]
 * property that notifies only on a real change. Several wrappers expose the raw ints as enums or
 * flags: AfterPrintSalesOrderAction, IsSetModeGrouped and IsAdjectiveModeGrouped, plus a lookup
 * from a sales-type code to its product-page setting. Edits made through the cached
 * SalesTypeOptions reach the stored state only once Synchronize has run.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Keeps SalesTypeOptions in the OpeConfig text of the state it is given and uses no TechConfig
    /// at all.
    /// </summary>
    public class SalesTypeOptionsConfigurationStateManager : SystemConfigurationStateManager
    {
        /// <summary>
        /// Cache filled on the first read of SalesTypeOptions; OpeConfig is not read again while
        /// the manager lives, so changes made to it later are not seen.
        /// </summary>
        private SalesTypeOptions _SalesTypeOptions;

        /// <summary>
        /// Gestion des options des types de ventes
        /// </summary>
        /// <param name="systemConfigurationState">Voir la doc de SystemConfigurationState</param>
        public SalesTypeOptionsConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Ecriture des objets en cache durs avant enregistrement dans la systemConfigurationState
        /// </summary>
        public override void Synchronize()
        {
            // Cleared on each synchronisation, so any TechConfig text already held by the state is
            // dropped.
            this.SystemConfigurationState.TechConfig = null;
            // Calling the property instead of the field means that, if the options were never
            // read, they are deserialised from the current OpeConfig and written back, leaving the
            // stored JSON in step with the class.
            this.SystemConfigurationState.OpeConfig = this.SalesTypeOptions.ToString();
        }

        /// <summary>
        /// Valeur du cache et si vide récupère en desérialisation
        /// </summary>
        public SalesTypeOptions SalesTypeOptions
        {
            get
            {
                // Deserialize already turns empty text into a new instance; the ?? also covers
                // Json.NET returning null, for example on the JSON text null, so the cached value
                // is never null.
                return this._SalesTypeOptions ?? (this._SalesTypeOptions = SalesTypeOptions.Deserialize(base.SystemConfigurationState.OpeConfig) ?? new SalesTypeOptions());
            }
        }

        /// <summary>
        /// Information affiché en haut de l'écran de paramétrage quand l'état est activé
        /// </summary>
        public override string Info
        {
            // Always null, so the settings screen shows no banner for this state even when it is
            // active.
            get { return null; }
        }

    }


    /// <summary>
    /// [DataContract] makes Json.NET write and read only the [DataMember] members, so
    /// AfterPrintSalesOrderAction, IsSetModeGrouped and IsAdjectiveModeGrouped are kept only
    /// through their int sources.
    /// </summary>
    [DataContract()]
    public class SalesTypeOptions : BaseObject
    {
        private bool _IsPrintSpeedProofVisible;
        private bool _IsTipVisible;
        private bool _SalesOrderDetailDistinct;
        private bool _IsLineMode;
        private bool _QuitAfterPrintSalesOrder;
        private bool _CashInAfterPrintSalesOrder;
        /// <summary>
        /// Null means no action has been chosen yet, and AfterPrintSalesOrderAction then falls back
        /// to QuitAfterPrintSalesOrder.
        /// </summary>
        private Nullable<int> _AfterPrintSalesOrderActionValue;
        private bool _SetNameToSalesOrder;
        private int _AutoValidAfterMonneyBackZeroInS;
        /// <summary>
        /// Set by the field initialiser rather than the constructor, so it is 180 before any
        /// constructor code runs and stays 180 whenever the JSON lacks this member.
        /// </summary>
        private int _AutoValidAfterMonneyBackInS = 180;
        private bool _EMP_PreparationDateRequired;
        private bool _LIV_PreparationDateRequired;
        private bool _SP_PreparationDateRequired;
        private bool _EMP_PrintNoteAfterRequest;
        private bool _LIV_PrintNoteAfterRequest;
        private int _SP_ProductPages;
        private int _EMP_ProductPages;
        private int _LIV_ProductPages;
        private int _BAR_ProductPages;
        private bool _DIR_IsLocationRequired;
        private int _DIR_ProductPages;
        private int _LIM_ProductPages;
        private int _TER_ProductPages;
        private int _UBE_ProductPages;
        private bool _ComputeSpecialOfferSet;
        private int _ComputeSpecialOfferSetAlgo;
        private int _SetMode;
        private int _AdjectiveMode;

        #region Serialization / Deserialization
        /// <summary>
        /// Empty or null text gives a default instance; other text is read by Json.NET, which
        /// starts from the constructor defaults and overwrites only the members it finds.
        /// </summary>
        public static SalesTypeOptions Deserialize(string dataInJson)
        {
            // A text that is not valid JSON is not caught here, so the Json.NET exception reaches
            // the caller, including the manager's SalesTypeOptions getter.
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<SalesTypeOptions>(dataInJson);
            return new SalesTypeOptions();
        }

        /// <summary>
        /// ToString returns this same JSON, and the manager's Synchronize stores it.
        /// </summary>
        public static string Serialize(SalesTypeOptions data)
        {
            return JsonConvert.SerializeObject(data);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// A mix of setter and field writes; only the setter writes whose value differs from the
        /// type default raise a notice, here AutoValidAfterMonneyBackZeroInS going from 0 to 30.
        /// </summary>
        public SalesTypeOptions()
        {
            // Equal to the bool default, so the setter sees no change and raises nothing.
            this.SalesOrderDetailDistinct = false;
            this._LIV_PreparationDateRequired = true;
            this._EMP_PreparationDateRequired = false;
            // Gives 30 here against 180 for AutoValidAfterMonneyBackInS, which is set on its
            // field.
            this.AutoValidAfterMonneyBackZeroInS = 30;
            this._IsPrintSpeedProofVisible = false;
            this._CashInAfterPrintSalesOrder = false;
        }
        #endregion

        #region Properties

        [DataMember()]
        public bool IsPrintSpeedProofVisible
        {
            get
            {
                return this._IsPrintSpeedProofVisible;
            }
            set
            {
                if (this._IsPrintSpeedProofVisible != value)
                {
                    this._IsPrintSpeedProofVisible = value;
                    NotifyPropertyChanged("IsPrintSpeedProofVisible");
                }
            }
        }

        [DataMember()]
        public bool IsTipVisible
        {
            get
            {
                return this._IsTipVisible;
            }
            set
            {
                if (this._IsTipVisible != value)
                {
                    this._IsTipVisible = value;
                    NotifyPropertyChanged("IsTipVisible");
                }
            }
        }

        [DataMember()]
        public bool SalesOrderDetailDistinct
        {
            get
            {
                return this._SalesOrderDetailDistinct;
            }
            set
            {
                if (this._SalesOrderDetailDistinct != value)
                {
                    this._SalesOrderDetailDistinct = value;
                    NotifyPropertyChanged("SalesOrderDetailDistinct");
                }
            }
        }

        [DataMember()]
        public bool IsLineMode
        {
            get
            {
                return this._IsLineMode;
            }
            set
            {
                if (this._IsLineMode != value)
                {
                    this._IsLineMode = value;
                    NotifyPropertyChanged("IsLineMode");
                }
            }
        }

        [DataMember()]
        public bool QuitAfterPrintSalesOrder
        {
            get
            {
                return this._QuitAfterPrintSalesOrder;
            }
            set
            {
                if (this._QuitAfterPrintSalesOrder != value)
                {
                    this._QuitAfterPrintSalesOrder = value;
                    NotifyPropertyChanged("QuitAfterPrintSalesOrder");
                }
            }
        }

        [DataMember()]
        public bool CashInAfterPrintSalesOrder
        {
            get
            {
                return this._CashInAfterPrintSalesOrder;
            }
            set
            {
                if (this._CashInAfterPrintSalesOrder != value)
                {
                    this._CashInAfterPrintSalesOrder = value;
                    NotifyPropertyChanged("CashInAfterPrintSalesOrder");
                }
            }
        }

        [DataMember()]
        public Nullable<int> AfterPrintSalesOrderActionValue
        {
            get
            {
                return this._AfterPrintSalesOrderActionValue;
            }
            set
            {
                // Nullable comparison: null against a value counts as a change, and two nulls do
                // not.
                if (this._AfterPrintSalesOrderActionValue != value)
                {
                    this._AfterPrintSalesOrderActionValue = value;
                    NotifyPropertyChanged("AfterPrintSalesOrderActionValue");
                    // Also signals the derived AfterPrintSalesOrderAction, which has no field and
                    // is rebuilt from this value.
                    NotifyPropertyChanged("AfterPrintSalesOrderAction");
                }
            }
        }

        /// <summary>
        /// Gives a stored choice priority over the older QuitAfterPrintSalesOrder flag.
        /// </summary>
        public EAfterPrintSalesOrderAction AfterPrintSalesOrderAction
        {
            get
            {
                // Fallback when nothing is stored: QuitAfterPrintSalesOrder true gives Quit and
                // false gives Nothing, so an old configuration with only that flag still gets an
                // action.
                if (!this.AfterPrintSalesOrderActionValue.HasValue)
                {
                    if (this.QuitAfterPrintSalesOrder == true)
                    {
                        return EAfterPrintSalesOrderAction.Quit;
                    }
                    else
                    {
                        return EAfterPrintSalesOrderAction.Nothing;
                    }
                }
                else
                {
                    // Once a value is stored, the Quit flag is no longer read: with a stored value
                    // matching Nothing and QuitAfterPrintSalesOrder true, the result is still
                    // Nothing.
                    return (EAfterPrintSalesOrderAction)AfterPrintSalesOrderActionValue.Value;
                }
            }
            set
            {
                // Goes through AfterPrintSalesOrderActionValue so both change notices fire and the
                // choice is saved as an int.
                this.AfterPrintSalesOrderActionValue = (int)value;
            }
        }

        [DataMember()]
        public bool SetNameToSalesOrder
        {
            get
            {
                return this._SetNameToSalesOrder;
            }
            set
            {
                if (this._SetNameToSalesOrder != value)
                {
                    this._SetNameToSalesOrder = value;
                    NotifyPropertyChanged("SetNameToSalesOrder");
                }
            }
        }

        /// <summary>
        /// Defaults to 30 from the constructor; no range check, so 0 or negative values are stored
        /// as given.
        /// </summary>
        [DataMember()]
        public int AutoValidAfterMonneyBackZeroInS
        {
            get
            {
                return this._AutoValidAfterMonneyBackZeroInS;
            }
            set
            {
                if (this._AutoValidAfterMonneyBackZeroInS != value)
                {
                    this._AutoValidAfterMonneyBackZeroInS = value;
                    NotifyPropertyChanged("AutoValidAfterMonneyBackZeroInS");
                }
            }
        }

        /// <summary>
        /// Same pattern as the ZeroInS setting, with a default of 180 from the field initialiser.
        /// </summary>
        [DataMember()]
        public int AutoValidAfterMonneyBackInS
        {
            get
            {
                return this._AutoValidAfterMonneyBackInS;
            }
            set
            {
                if (this._AutoValidAfterMonneyBackInS != value)
                {
                    this._AutoValidAfterMonneyBackInS = value;
                    NotifyPropertyChanged("AutoValidAfterMonneyBackInS");
                }
            }
        }


        [DataMember()]
        public bool EMP_PreparationDateRequired
        {
            get
            {
                return this._EMP_PreparationDateRequired;
            }
            set
            {
                if (this._EMP_PreparationDateRequired != value)
                {
                    this._EMP_PreparationDateRequired = value;
                    NotifyPropertyChanged("EMP_PreparationDateRequired");
                }
            }
        }

        [DataMember()]
        public bool LIV_PreparationDateRequired
        {
            get
            {
                return this._LIV_PreparationDateRequired;
            }
            set
            {
                if (this._LIV_PreparationDateRequired != value)
                {
                    this._LIV_PreparationDateRequired = value;
                    NotifyPropertyChanged("LIV_PreparationDateRequired");
                }
            }
        }

        [DataMember()]
        public bool SP_PreparationDateRequired
        {
            get
            {
                return this._SP_PreparationDateRequired;
            }
            set
            {
                if (this._SP_PreparationDateRequired != value)
                {
                    this._SP_PreparationDateRequired = value;
                    NotifyPropertyChanged("SP_PreparationDateRequired");
                }
            }
        }

        [DataMember()]
        public bool EMP_PrintNoteAfterRequest
        {
            get
            {
                return this._EMP_PrintNoteAfterRequest;
            }
            set
            {
                if (this._EMP_PrintNoteAfterRequest != value)
                {
                    this._EMP_PrintNoteAfterRequest = value;
                    NotifyPropertyChanged("EMP_PrintNoteAfterRequest");
                }
            }
        }

        [DataMember()]
        public bool LIV_PrintNoteAfterRequest
        {
            get
            {
                return this._LIV_PrintNoteAfterRequest;
            }
            set
            {
                if (this._LIV_PrintNoteAfterRequest != value)
                {
                    this._LIV_PrintNoteAfterRequest = value;
                    NotifyPropertyChanged("LIV_PrintNoteAfterRequest");
                }
            }
        }

        /// <summary>
        /// The *_ProductPages ints are the values read by GetProductPagesType and written by
        /// SetProductPagesType; all start at 0.
        /// </summary>
        [DataMember()]
        public int SP_ProductPages
        {
            get
            {
                return this._SP_ProductPages;
            }
            set
            {
                if (this._SP_ProductPages != value)
                {
                    this._SP_ProductPages = value;
                    NotifyPropertyChanged("SP_ProductPages");
                }
            }
        }

        [DataMember()]
        public int EMP_ProductPages
        {
            get
            {
                return this._EMP_ProductPages;
            }
            set
            {
                if (this._EMP_ProductPages != value)
                {
                    this._EMP_ProductPages = value;
                    NotifyPropertyChanged("EMP_ProductPages");
                }
            }
        }

        [DataMember()]
        public int LIV_ProductPages
        {
            get
            {
                return this._LIV_ProductPages;
            }
            set
            {
                if (this._LIV_ProductPages != value)
                {
                    this._LIV_ProductPages = value;
                    NotifyPropertyChanged("LIV_ProductPages");
                }
            }
        }

        [DataMember()]
        public int BAR_ProductPages
        {
            get
            {
                return this._BAR_ProductPages;
            }
            set
            {
                if (this._BAR_ProductPages != value)
                {
                    this._BAR_ProductPages = value;
                    NotifyPropertyChanged("BAR_ProductPages");
                }
            }
        }

        [DataMember()]
        public bool DIR_IsLocationRequired
        {
            get
            {
                return this._DIR_IsLocationRequired;
            }
            set
            {
                if (this._DIR_IsLocationRequired != value)
                {
                    this._DIR_IsLocationRequired = value;
                    NotifyPropertyChanged("DIR_IsLocationRequired");
                }
            }
        }

        [DataMember()]
        public int DIR_ProductPages
        {
            get
            {
                return this._DIR_ProductPages;
            }
            set
            {
                if (this._DIR_ProductPages != value)
                {
                    this._DIR_ProductPages = value;
                    NotifyPropertyChanged("DIR_ProductPages");
                }
            }
        }

        [DataMember()]
        public int LIM_ProductPages
        {
            get
            {
                return this._LIM_ProductPages;
            }
            set
            {
                if (this._LIM_ProductPages != value)
                {
                    this._LIM_ProductPages = value;
                    NotifyPropertyChanged("LIM_ProductPages");
                }
            }
        }

        [DataMember()]
        public int TER_ProductPages
        {
            get
            {
                return this._TER_ProductPages;
            }
            set
            {
                if (this._TER_ProductPages != value)
                {
                    this._TER_ProductPages = value;
                    NotifyPropertyChanged("TER_ProductPages");
                }
            }
        }

        [DataMember()]
        public int UBE_ProductPages
        {
            get
            {
                return this._UBE_ProductPages;
            }
            set
            {
                if (this._UBE_ProductPages != value)
                {
                    this._UBE_ProductPages = value;
                    NotifyPropertyChanged("UBE_ProductPages");
                }
            }
        }

        [DataMember()]
        public bool ComputeSpecialOfferSet
        {
            get
            {
                return this._ComputeSpecialOfferSet;
            }
            set
            {
                if (this._ComputeSpecialOfferSet != value)
                {
                    this._ComputeSpecialOfferSet = value;
                    NotifyPropertyChanged("ComputeSpecialOfferSet");
                }
            }
        }

        [DataMember()]
        public int ComputeSpecialOfferSetAlgo
        {
            get
            {
                return this._ComputeSpecialOfferSetAlgo;
            }
            set
            {
                if (this._ComputeSpecialOfferSetAlgo != value)
                {
                    this._ComputeSpecialOfferSetAlgo = value;
                    NotifyPropertyChanged("ComputeSpecialOfferSetAlgo");
                }
            }
        }

        /// <summary>
        /// Maps a sales-type code to its product-page setting with exact, case-sensitive string
        /// comparisons, so "bar" or " BAR" fall through.
        /// </summary>
        public int GetProductPagesType(string salesTypeCode)
        {
            // Any unknown code, including null, drops through to the final else and gives 0, the
            // same as a known type left at its default; a caller cannot tell the two apart.
            if (salesTypeCode == "BAR")
                return this.BAR_ProductPages;
            else if (salesTypeCode == "DIR")
                return this.DIR_ProductPages;
            else if (salesTypeCode == "EMP")
                return this.EMP_ProductPages;
            else if (salesTypeCode == "LIV")
                return this.LIV_ProductPages;
            else if (salesTypeCode == "SP")
                return this.SP_ProductPages;
            else if (salesTypeCode == "LIM")
                return this.LIM_ProductPages;
            else if (salesTypeCode == "TER")
                return this.TER_ProductPages;
            else if (salesTypeCode == "UBER EATS")
                return this.UBE_ProductPages;
            else return 0;
        }

        /// <summary>
        /// Writes the enum value, cast to int, into the field matching the code; set("LIV", x)
        /// followed by get("LIV") returns (int)x.
        /// </summary>
        public void SetProductPagesType(string salesTypeCode, EProductPageType? salesTypeProductPages)
        {
            // A null setting is ignored, so nothing can be cleared back to 0 through this method.
            if (salesTypeProductPages.HasValue)
            {
                // The codes and their order match GetProductPagesType, including "UBER EATS" going
                // to UBE_ProductPages; an unknown code changes nothing and reports no error.
                if (salesTypeCode == "BAR")
                    this.BAR_ProductPages = (int)salesTypeProductPages.Value;
                else if (salesTypeCode == "DIR")
                    this.DIR_ProductPages = (int)salesTypeProductPages.Value;
                else if (salesTypeCode == "EMP")
                    this.EMP_ProductPages = (int)salesTypeProductPages.Value;
                else if (salesTypeCode == "LIV")
                    this.LIV_ProductPages = (int)salesTypeProductPages.Value;
                else if (salesTypeCode == "SP")
                    this.SP_ProductPages = (int)salesTypeProductPages.Value;
                else if (salesTypeCode == "LIM")
                    this.LIM_ProductPages = (int)salesTypeProductPages.Value;
                else if (salesTypeCode == "TER")
                    this.TER_ProductPages = (int)salesTypeProductPages.Value;
                else if (salesTypeCode == "UBER EATS")
                    this.UBE_ProductPages = (int)salesTypeProductPages.Value;
            }
        }

        /// <summary>
        /// Stored int behind IsSetModeGrouped; 1 means grouped, and its default 0 reads as not
        /// grouped.
        /// </summary>
        [DataMember()]
        public int SetMode
        {
            get { return this._SetMode; }
            set
            {
                if (this._SetMode != value)
                {
                    this._SetMode = value;
                    NotifyPropertyChanged("SetMode");
                    // Signals the derived flag too, since it is computed from this value.
                    NotifyPropertyChanged("IsSetModeGrouped");
                }
            }
        }

        /// <summary>
        /// Not a [DataMember]; it exists only as a bool view of SetMode.
        /// </summary>
        public bool IsSetModeGrouped
        {
            // Only 1 counts as grouped, so both 0 and 2 read as false.
            get { return this.SetMode == 1; }
            set
            {
                // True stores 1 and false stores 2, so setting false on a fresh instance moves
                // SetMode from 0 to 2 and saves 2, although reading the flag gives false either
                // way.
                if (value)
                    this.SetMode = 1;
                else
                    this.SetMode = 2;
            }
        }

        /// <summary>
        /// Stored int behind IsAdjectiveModeGrouped; the default 0 is the same value that false
        /// writes.
        /// </summary>
        [DataMember()]
        public int AdjectiveMode
        {
            get { return this._AdjectiveMode; }
            set
            {
                if (this._AdjectiveMode != value)
                {
                    this._AdjectiveMode = value;
                    NotifyPropertyChanged("AdjectiveMode");
                    // Signals the derived flag as well, as SetMode does.
                    NotifyPropertyChanged("IsAdjectiveModeGrouped");
                }
            }
        }

        /// <summary>
        /// Not a [DataMember]; a bool view of AdjectiveMode.
        /// </summary>
        public bool IsAdjectiveModeGrouped
        {
            get { return this.AdjectiveMode == 1; }
            set
            {
                // Unlike IsSetModeGrouped, false stores 0 and not 2, so a fresh instance sees no
                // change and raises no notice.
                if (value)
                    this.AdjectiveMode = 1;
                else
                    this.AdjectiveMode = 0;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns the JSON that Synchronize puts into OpeConfig.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        #endregion

    }
}
