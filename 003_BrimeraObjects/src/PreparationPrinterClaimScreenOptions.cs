/*
 * Holds the operator settings of a preparation printer or claim screen as a JSON-serializable
 * object whose setters raise change notifications for bindings. Each enum-typed setting is kept in
 * an int field and exposed twice: as a [DataMember] int property, and as an enum view that only
 * casts to and from that int, so only the integers reach the JSON. Setters ignore unchanged
 * values, then notify the property itself and every derived property that reads the same field.
 * Deserialize and Serialize go through ObjectHelper, and ToString returns that JSON, which the
 * state manager writes back into the stored configuration.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Brimera.Common;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Under data-contract rules only members marked [DataMember] are serialized, so the enum views
    /// and computed properties below are left out and are rebuilt from the stored ints.
    /// </summary>
    [DataContract]
    public class PreparationPrinterClaimScreenOptions : BaseObject
    {
        string _Name;
        string _SalesTypeCodes;
        int _PrintLocationValues;
        int _SyncPrintLocationValues;
        int _LineGroupModeValue;
        int _DocumentGroupModeValue;
        /// <summary>
        /// These non-zero initializers give a new object its raw touch-action value; the other int
        /// settings start at 0 unless set elsewhere.
        /// </summary>
        int _ActionOnTouchValue = 4;
        int _ActionOnClosingValue;
        int _TargetTransferPrintLocationValue;
        /// <summary>
        /// Default raw send status used when a closing transfer sets the status of the target.
        /// </summary>
        int _TargetTransferSendStatusValue = 2;
        /// <summary>
        /// Thresholds in minutes default to 3, 5 and 10, rising from info to warn to alert, and the
        /// horizon defaults to 15. No setter enforces that ordering.
        /// </summary>
        int _ShowInfoInMin = 3;
        int _ShowWarnInMin = 5;
        int _ShowAlertInMin = 10;
        int _HorizonInMin = 15;
        bool _PrintInternalCode;
        bool _PrintLogo;
        bool _PrintName;
        bool _PrintNameBarCode;
        string _PrintPreparation_Footer;
        bool _Behaviour_PrintSyncDetails;
        bool _Behaviour_ReverseBlock;
        bool _PrintPreparation_EnableMinHeight;
        bool _PrintPreparation_IsDetailFontSizeEqualRoot;
        bool _PrintPreparation_IsSyncItemFontSizeEqualRoot;
        int _PrintPreparation_CPL;
        int _PrintPreparation_FontSize;

        /// <summary>
        /// Sets PrintName on and PrintPreparation_CPL to 42; PrintInternalCode and
        /// PrintPreparation_EnableMinHeight are set to false, which is already their field default.
        /// </summary>
        public PreparationPrinterClaimScreenOptions() : base()
        {
            _PrintInternalCode = false;
            _PrintName = true;
            _PrintPreparation_EnableMinHeight = false;
            _PrintPreparation_CPL = 42;
        }

        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                // Comparing first means that writing back the same value raises no notification,
                // so two-way bindings do not loop.
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string SalesTypeCodes
        {
            get { return _SalesTypeCodes; }
            set
            {
                if (_SalesTypeCodes != value)
                {
                    _SalesTypeCodes = value;
                    NotifyPropertyChanged("SalesTypeCodes");
                    // SalesTypeCodesAsList is computed from this string, so it must be notified
                    // here as well or a list bound to it would go stale.
                    NotifyPropertyChanged("SalesTypeCodesAsList");
                }
            }
        }

        /// <summary>
        /// Null or empty input yields a new object with constructor defaults rather than null. Any
        /// other text is passed to ObjectHelper, and its result is returned as is.
        /// </summary>
        public static PreparationPrinterClaimScreenOptions Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return ObjectHelper.DeserializeObject<PreparationPrinterClaimScreenOptions>(dataInJson);

            return new PreparationPrinterClaimScreenOptions();
        }

        public static string Serialize(PreparationPrinterClaimScreenOptions data)
        {
            return ObjectHelper.SerializeObject(data);
        }

        /// <summary>
        /// This is not a [DataMember]. It is an array view of SalesTypeCodes that is recomputed on
        /// every read, so the string remains the only stored copy.
        /// </summary>
        public string[] SalesTypeCodesAsList
        {
            get
            {
                // A null, empty or whitespace-only string gives an empty array rather than one
                // blank entry.
                if (string.IsNullOrWhiteSpace(SalesTypeCodes))
                    return new string[0];

                // The stored string is split at each comma by StringServices.SplitAndTrim, so "A,
                // B" yields two entries, one per code.
                var salesTypeCodeNames = StringServices.SplitAndTrim(',', SalesTypeCodes);
                return salesTypeCodeNames;
            }
            set
            {
                // Joining with ", " stores {"A","B"} as "A, B". Assigning through SalesTypeCodes
                // rather than the field keeps the equality check and fires both notifications.
                var cvsSalesCodeNames = string.Join(", ", value);
                SalesTypeCodes = cvsSalesCodeNames;
            }
        }

        [DataMember]
        public int PrintLocationValues
        {
            get { return _PrintLocationValues; }
            set
            {
                if (_PrintLocationValues == value)
                    return;

                _PrintLocationValues = value;
                // The int property and its enum view read the same field, so both are notified.
                NotifyPropertyChanged("PrintLocationValues");
                NotifyPropertyChanged("PrintLocations");
            }
        }

        /// <summary>
        /// The cast does no range check, so an integer that matches no defined member passes
        /// through unchanged in both directions.
        /// </summary>
        public EPrintLocation PrintLocations
        {
            get { return (EPrintLocation)_PrintLocationValues; }
            // Setting the enum routes through the int property, so the equality check and both
            // notifications still apply.
            set { PrintLocationValues = (int)value; }
        }

        [DataMember]
        public int SyncPrintLocationValues
        {
            get { return _SyncPrintLocationValues; }
            set
            {
                if (_SyncPrintLocationValues == value)
                    return;

                _SyncPrintLocationValues = value;
                NotifyPropertyChanged("SyncPrintLocationValues");
                NotifyPropertyChanged("SyncPrintLocations");
            }
        }

        /// <summary>
        /// Uses the same int-backed pattern as PrintLocations, here for the sync print locations.
        /// </summary>
        public EPrintLocation SyncPrintLocations
        {
            get { return (EPrintLocation)_SyncPrintLocationValues; }
            set { SyncPrintLocationValues = (int)value; }
        }

        [DataMember]
        public int LineGroupModeValue
        {
            get { return _LineGroupModeValue; }
            set
            {
                if (_LineGroupModeValue == value)
                    return;

                _LineGroupModeValue = value;
                NotifyPropertyChanged("LineGroupModeValue");
                NotifyPropertyChanged("LineGroupMode");
            }
        }

        public EPrintPreparationLineGroupMode LineGroupMode
        {
            get { return (EPrintPreparationLineGroupMode)_LineGroupModeValue; }
            set { LineGroupModeValue = (int)value; }
        }

        [DataMember]
        public int DocumentGroupModeValue
        {
            get { return _DocumentGroupModeValue; }
            set
            {
                if (_DocumentGroupModeValue == value)
                    return;

                _DocumentGroupModeValue = value;
                NotifyPropertyChanged("DocumentGroupModeValue");
                NotifyPropertyChanged("DocumentGroupMode");
            }
        }

        public EPrintPreparationDocumentGroupMode DocumentGroupMode
        {
            get { return (EPrintPreparationDocumentGroupMode)_DocumentGroupModeValue; }
            set { DocumentGroupModeValue = (int)value; }
        }

        [DataMember]
        public int ActionOnTouchValue
        {
            get { return _ActionOnTouchValue; }
            set
            {
                if (_ActionOnTouchValue == value)
                    return;

                _ActionOnTouchValue = value;
                NotifyPropertyChanged("ActionOnTouchValue");
                NotifyPropertyChanged("ActionOnTouch");
            }
        }

        public EPrintPreparationSendStatusAction ActionOnTouch
        {
            get { return (EPrintPreparationSendStatusAction)_ActionOnTouchValue; }
            set { ActionOnTouchValue = (int)value; }
        }

        [DataMember]
        public int ActionOnClosingValue
        {
            get { return _ActionOnClosingValue; }
            set
            {
                if (_ActionOnClosingValue == value)
                    return;

                _ActionOnClosingValue = value;
                NotifyPropertyChanged("ActionOnClosingValue");
                NotifyPropertyChanged("ActionOnClosing");
                // IsTransferActionOnClosing is derived from this value, so it is notified too;
                // without that, anything bound to it would not refresh when the closing action
                // changes.
                NotifyPropertyChanged("IsTransferActionOnClosing");
            }
        }

        public EPrintPreparationClosingAction ActionOnClosing
        {
            get { return (EPrintPreparationClosingAction)_ActionOnClosingValue; }
            set { ActionOnClosingValue = (int)value; }
        }

        /// <summary>
        /// This is read-only and not serialized. It is recomputed from ActionOnClosing on each read
        /// and is true only for Transfer.
        /// </summary>
        public bool IsTransferActionOnClosing
        {
            get { return ActionOnClosing == EPrintPreparationClosingAction.Transfer; }
        }

        [DataMember]
        public int TargetTransferPrintLocationValue
        {
            get { return _TargetTransferPrintLocationValue; }
            set
            {
                if (_TargetTransferPrintLocationValue == value)
                    return;

                _TargetTransferPrintLocationValue = value;
                NotifyPropertyChanged("TargetTransferPrintLocationValue");
                NotifyPropertyChanged("TargetTransferPrintLocation");
            }
        }

        public EPrintLocation TargetTransferPrintLocation
        {
            get { return (EPrintLocation)_TargetTransferPrintLocationValue; }
            set { TargetTransferPrintLocationValue = (int)value; }
        }

        [DataMember]
        public int TargetTransferSendStatusValue
        {
            get { return _TargetTransferSendStatusValue; }
            set
            {
                if (_TargetTransferSendStatusValue == value)
                    return;

                _TargetTransferSendStatusValue = value;
                NotifyPropertyChanged("TargetTransferSendStatusValue");
                NotifyPropertyChanged("TargetTransferSendStatus");
            }
        }

        /// <summary>
        /// Casts the stored int, 2 by default, to ESendStatus without checking the range.
        /// </summary>
        public ESendStatus TargetTransferSendStatus
        {
            get { return (ESendStatus)_TargetTransferSendStatusValue; }
            set { TargetTransferSendStatusValue = (int)value; }
        }

        /// <summary>
        /// The minute thresholds accept any int, including zero or negatives; only equality is
        /// checked before storing.
        /// </summary>
        [DataMember]
        public int ShowInfoInMin
        {
            get { return _ShowInfoInMin; }
            set
            {
                if (_ShowInfoInMin == value)
                    return;

                _ShowInfoInMin = value;
                NotifyPropertyChanged("ShowInfoInMin");
            }
        }

        [DataMember]
        public int ShowWarnInMin
        {
            get { return _ShowWarnInMin; }
            set
            {
                if (_ShowWarnInMin == value)
                    return;

                _ShowWarnInMin = value;
                NotifyPropertyChanged("ShowWarnInMin");
            }
        }

        [DataMember]
        public int ShowAlertInMin
        {
            get { return _ShowAlertInMin; }
            set
            {
                if (_ShowAlertInMin == value)
                    return;

                _ShowAlertInMin = value;
                NotifyPropertyChanged("ShowAlertInMin");
            }
        }

        [DataMember]
        public int HorizonInMin
        {
            get { return _HorizonInMin; }
            set
            {
                if (_HorizonInMin == value)
                    return;

                _HorizonInMin = value;
                NotifyPropertyChanged("HorizonInMin");
                // DisplayedHorizon is formatted from HorizonInMin, so it is notified alongside it.
                NotifyPropertyChanged("DisplayedHorizon");
            }
        }

        public string DisplayedHorizon
        {
            get
            {
                // Below an hour the raw count is shown: 45 gives "45 MINUTES". Zero and negative
                // values also take this branch, so -5 gives "-5 MINUTES".
                if (HorizonInMin < 60)
                {
                    return HorizonInMin.ToString() + " MINUTES";
                }
                else
                {
                    // Whole hours come from flooring TotalHours, and minutes from the two-digit
                    // Minutes component. For example, 90 gives "1H30", 60 gives "1H00", and 1500
                    // gives "25H00" because TotalHours is not capped at one day.
                    var horizonInTs = System.TimeSpan.FromMinutes(HorizonInMin);
                    return string.Format("{0}H{1}", System.Math.Floor(horizonInTs.TotalHours), horizonInTs.Minutes.ToString("00"));
                }
            }
        }

        [DataMember]
        public bool PrintInternalCode
        {
            get { return _PrintInternalCode; }
            set
            {
                if (_PrintInternalCode == value)
                    return;

                _PrintInternalCode = value;
                NotifyPropertyChanged("PrintInternalCode");
            }
        }

        [DataMember]
        public bool PrintLogo
        {
            get { return _PrintLogo; }
            set
            {
                if (_PrintLogo == value)
                    return;

                _PrintLogo = value;
                NotifyPropertyChanged("PrintLogo");
            }
        }

        [DataMember]
        public bool PrintName
        {
            get { return _PrintName; }
            set
            {
                if (_PrintName == value)
                    return;

                _PrintName = value;
                NotifyPropertyChanged("PrintName");
            }
        }

        [DataMember]
        public bool PrintNameBarCode
        {
            get { return _PrintNameBarCode; }
            set
            {
                if (_PrintNameBarCode == value)
                    return;

                _PrintNameBarCode = value;
                NotifyPropertyChanged("PrintNameBarCode");
            }
        }

        [DataMember]
        public string PrintPreparation_Footer
        {
            get { return _PrintPreparation_Footer; }
            set
            {
                // Strings are compared by value here, so assigning an equal string raises no
                // notification; null and empty count as different.
                if (_PrintPreparation_Footer == value)
                    return;

                _PrintPreparation_Footer = value;
                NotifyPropertyChanged("PrintPreparation_Footer");
            }
        }

        [DataMember]
        public bool Behaviour_PrintSyncDetails
        {
            get { return _Behaviour_PrintSyncDetails; }
            set
            {
                if (_Behaviour_PrintSyncDetails == value)
                    return;

                _Behaviour_PrintSyncDetails = value;
                NotifyPropertyChanged("Behaviour_PrintSyncDetails");
            }
        }

        [DataMember]
        public bool Behaviour_ReverseBlock
        {
            get { return _Behaviour_ReverseBlock; }
            set
            {
                if (_Behaviour_ReverseBlock == value)
                    return;

                _Behaviour_ReverseBlock = value;
                NotifyPropertyChanged("Behaviour_ReverseBlock");
            }
        }

        [DataMember]
        public bool PrintPreparation_EnableMinHeight
        {
            get { return _PrintPreparation_EnableMinHeight; }
            set
            {
                if (_PrintPreparation_EnableMinHeight == value)
                    return;

                _PrintPreparation_EnableMinHeight = value;
                NotifyPropertyChanged("PrintPreparation_EnableMinHeight");
            }
        }

        [DataMember]
        public bool PrintPreparation_IsDetailFontSizeEqualRoot
        {
            get { return _PrintPreparation_IsDetailFontSizeEqualRoot; }
            set
            {
                if (_PrintPreparation_IsDetailFontSizeEqualRoot == value)
                    return;

                _PrintPreparation_IsDetailFontSizeEqualRoot = value;
                NotifyPropertyChanged("PrintPreparation_IsDetailFontSizeEqualRoot");
            }
        }

        [DataMember]
        public bool PrintPreparation_IsSyncItemFontSizeEqualRoot
        {
            get { return _PrintPreparation_IsSyncItemFontSizeEqualRoot; }
            set
            {
                if (_PrintPreparation_IsSyncItemFontSizeEqualRoot == value)
                    return;

                _PrintPreparation_IsSyncItemFontSizeEqualRoot = value;
                NotifyPropertyChanged("PrintPreparation_IsSyncItemFontSizeEqualRoot");
            }
        }

        /// <summary>
        /// Starts at 42 from the constructor; the setter does not limit its range.
        /// </summary>
        [DataMember]
        public int PrintPreparation_CPL
        {
            get { return _PrintPreparation_CPL; }
            set
            {
                if (_PrintPreparation_CPL == value)
                    return;

                _PrintPreparation_CPL = value;
                NotifyPropertyChanged("PrintPreparation_CPL");
            }
        }

        [DataMember]
        public int PrintPreparation_FontSize
        {
            get { return _PrintPreparation_FontSize; }
            set
            {
                if (_PrintPreparation_FontSize == value)
                    return;

                _PrintPreparation_FontSize = value;
                NotifyPropertyChanged("PrintPreparation_FontSize");
                // The font size name and all three size flags are computed from this value, so
                // each one is notified.
                NotifyPropertyChanged("PrintPreparation_FontSizeName");
                NotifyPropertyChanged("IsNormal_PrintPreparation_FontSize");
                NotifyPropertyChanged("IsNormalPlus_PrintPreparation_FontSize");
                NotifyPropertyChanged("IsDoubleWidthAndHeight_PrintPreparation_FontSize");
            }
        }

        /// <summary>
        /// Tests the flags in order: raw 2 gives "NORMAL", 0 gives "GRANDE", 1 gives "TRES GRANDE",
        /// and any other value gives an empty string. The field is never set in the constructor, so
        /// a new object reports "GRANDE".
        /// </summary>
        public string PrintPreparation_FontSizeName
        {
            get
            {
                if (IsNormal_PrintPreparation_FontSize)
                    return "NORMAL";
                else if (IsNormalPlus_PrintPreparation_FontSize)
                    return "GRANDE";
                else if (IsDoubleWidthAndHeight_PrintPreparation_FontSize)
                    return "TRES GRANDE";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Each flag compares the raw value with one fixed code. At most one flag is true, and none
        /// is true for values outside 0 to 2.
        /// </summary>
        public bool IsNormal_PrintPreparation_FontSize
        {
            get { return PrintPreparation_FontSize == 2; }
        }

        public bool IsNormalPlus_PrintPreparation_FontSize
        {
            get { return PrintPreparation_FontSize == 0; }
        }

        public bool IsDoubleWidthAndHeight_PrintPreparation_FontSize
        {
            get { return PrintPreparation_FontSize == 1; }
        }

        /// <summary>
        /// Returns the full JSON from Serialize. The state manager stores this text in OpeConfig,
        /// so changing this output changes what is persisted.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
