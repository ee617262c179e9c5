/*
 * Holds the settings of a preparation printer or order screen as one serializable object that
 * raises change notifications, and turns it into and back from a JSON string through ObjectHelper.
 * Most settings are an int or bool backing field exposed by a [DataMember] property whose setter
 * ignores equal values. Enum-typed and boolean helper properties cast that stored int and send
 * writes back through the int setter, so each int setter also notifies the names of the helpers
 * derived from it. The screen-size setters drop out-of-range values without notice. ToString and
 * Clone both go through Serialize, and GetFirstSelectedPrintLocation picks one location from the
 * print-location bit set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    /// <summary>
    /// Only the properties carrying [DataMember] are marked for serialization; computed helpers
    /// such as LineGroupMode, DisplayedHorizon or DetailFontSize carry no attribute and are rebuilt
    /// from the stored values.
    /// </summary>
    [DataContract]
    public class PreparationPrinterOrderScreenOptions : BaseObject
    {
        #region Deserialization and Serialization Methods

        /// <summary>
        /// A null or empty string yields a new instance with constructor defaults without calling
        /// ObjectHelper; any other text goes to ObjectHelper.DeserializeObject as is, so its
        /// handling of malformed text is that helper's.
        /// </summary>
        public static PreparationPrinterOrderScreenOptions Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return ObjectHelper.DeserializeObject<PreparationPrinterOrderScreenOptions>(dataInJson);
            else
                return new PreparationPrinterOrderScreenOptions();
        }

        /// <summary>
        /// ToString and Clone both rely on this, and its output is the text Deserialize reads back.
        /// </summary>
        public static string Serialize(PreparationPrinterOrderScreenOptions data)
        {
            return ObjectHelper.SerializeObject(data);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// These assignments write the fields directly and so skip the range checks in the screen
        /// setters; each value still lies inside its setter's range: 768 in 366–2400, 1024 in
        /// 512–4092, 30 in 30–100 and 18 in 14–64.
        /// </summary>
        public PreparationPrinterOrderScreenOptions()
        {
            _PrintInternalCode = false;
            _PrintName = true;
            _PrintPreparation_EnableMinHeight = false;
            _PrintPreparation_CPL = 42;

            _IsCustomScreenSize = false;
            _ScreenHeight = 768;
            _ScreenWidth = 1024;
            _LevelHeaderHeight = 30;
            _LineFontSize = 18;
        }

        #endregion

        #region Public Properties

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                // The equality guard keeps repeated writes of the same value from raising
                // notifications; the stored-value setters below follow the same pattern.
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged(nameof(Name));
                }
            }
        }
        /// <summary>
        /// Comma-separated sales type codes kept as one string, with SalesTypeCodesAsList as the
        /// array view over it.
        /// </summary>
        private string _SalesTypeCodes;
        [DataMember]
        public string SalesTypeCodes
        {
            get { return _SalesTypeCodes; }
            set
            {
                if (_SalesTypeCodes != value)
                {
                    _SalesTypeCodes = value;
                    NotifyPropertyChanged(nameof(SalesTypeCodes));
                    // SalesTypeCodesAsList has no field of its own, so its listeners are told only
                    // through this setter.
                    NotifyPropertyChanged(nameof(SalesTypeCodesAsList));
                }
            }
        }
        public string[] SalesTypeCodesAsList
        {
            get
            {
                // Null, empty or whitespace-only text gives an empty array rather than an array
                // holding one blank entry.
                if( string.IsNullOrWhiteSpace(SalesTypeCodes))
                    return new string[0];
                // Splits on ',' through StringServices.SplitAndTrim; the stored value stays a
                // string, so editing the returned array changes nothing stored.
                var list = StringServices.SplitAndTrim(',', SalesTypeCodes);
                return list;
            }
            set
            {
                // Joins with a comma and a space, so {"A","B"} is stored as "A, B"; an empty array
                // stores an empty string, which the getter reads back as an empty array.
                var joined = String.Join(", ", value);
                SalesTypeCodes = joined;
            }
        }

        /// <summary>
        /// Bit set of EPrintLocation values kept as an int, starting with only KitchenPrinter1.
        /// </summary>
        private int _PrintLocationValues = (int)EPrintLocation.KitchenPrinter1;
        [DataMember]
        public int PrintLocationValues
        {
            get { return _PrintLocationValues; }
            set
            {
                if (_PrintLocationValues == value)
                    return;
                _PrintLocationValues = value;
                NotifyPropertyChanged("PrintLocationValues");
                // PrintLocations is only a cast of this field, so it is notified here too.
                NotifyPropertyChanged("PrintLocations");
            }
        }
        /// <summary>
        /// The cast keeps combined flags unchanged, so several selected locations come through as
        /// one enum value.
        /// </summary>
        public EPrintLocation PrintLocations
        {
            get { return (EPrintLocation)_PrintLocationValues; }
            set { PrintLocationValues = (int)value; }
        }

        /// <summary>
        /// A second print-location bit set that starts at zero, with no bits set, and has
        /// SyncPrintLocations as its enum view.
        /// </summary>
        private int _SyncPrintLocationValues;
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
        public EPrintLocation SyncPrintLocations
        {
            get { return (EPrintLocation)_SyncPrintLocationValues; }
            set { SyncPrintLocationValues = (int)value; }
        }

        /// <summary>
        /// Starts true through its initializer, as does DisplayCashInStatus, while most flags in
        /// this class start false.
        /// </summary>
        private bool _AllowDragNDrop = true;
        [DataMember]
        public bool AllowDragNDrop
        {
            get { return _AllowDragNDrop; }
            set
            {
                if (_AllowDragNDrop == value)
                    return;
                _AllowDragNDrop = value;
                NotifyPropertyChanged("AllowDragNDrop");
            }
        }

        private bool _DisplayCashInStatus = true;
        [DataMember]
        public bool DisplayCashInStatus
        {
            get { return _DisplayCashInStatus; }
            set
            {
                if (_DisplayCashInStatus == value)
                    return;
                _DisplayCashInStatus = value;
                NotifyPropertyChanged("DisplayCashInStatus");
            }
        }

        private int _LineGroupModeValue;
        [DataMember]
        public int LineGroupModeValue
        {
            get { return _LineGroupModeValue; }
            set
            {
                if (_LineGroupModeValue == value)
                    return;
                _LineGroupModeValue = value;
                // The enum view and all three IsLineGroup flags compare against this one value, so
                // every one of them is notified; a new mode flag needs its name added here as
                // well.
                NotifyPropertyChanged("LineGroupModeValue");
                NotifyPropertyChanged("LineGroupMode");
                NotifyPropertyChanged("IsLineGroupNone");
                NotifyPropertyChanged("IsLineGroupQty");
                NotifyPropertyChanged("IsLineGroupProductName");
            }
        }

        private bool _IsParentSalesOrderDetailDisplayed = false;
        [DataMember]
        public bool IsParentSalesOrderDetailDisplayed
        {
            get { return _IsParentSalesOrderDetailDisplayed; }
            set
            {
                if (_IsParentSalesOrderDetailDisplayed == value)
                    return;
                _IsParentSalesOrderDetailDisplayed = value;
                NotifyPropertyChanged(nameof(IsParentSalesOrderDetailDisplayed));
            }
        }

        public EPrintPreparationLineGroupMode LineGroupMode
        {
            get { return (EPrintPreparationLineGroupMode)_LineGroupModeValue; }
            set { LineGroupModeValue = (int)value; }
        }
        /// <summary>
        /// Works like a radio button: writing true selects None and writing false does nothing, so
        /// a choice is cleared only by selecting another mode.
        /// </summary>
        public bool IsLineGroupNone
        {
            get { return LineGroupMode == EPrintPreparationLineGroupMode.None; }
            set
            {
                if (value)
                {
                    LineGroupMode = EPrintPreparationLineGroupMode.None;
                }
            }
        }
        /// <summary>
        /// Same true-only pattern, selecting Qty.
        /// </summary>
        public bool IsLineGroupQty
        {
            get { return LineGroupMode == EPrintPreparationLineGroupMode.Qty; }
            set
            {
                if (value)
                {
                    LineGroupMode = EPrintPreparationLineGroupMode.Qty;
                }
            }
        }
        /// <summary>
        /// Same true-only pattern, selecting ProductName.
        /// </summary>
        public bool IsLineGroupProductName
        {
            get { return LineGroupMode == EPrintPreparationLineGroupMode.ProductName; }
            set
            {
                if (value)
                {
                    LineGroupMode = EPrintPreparationLineGroupMode.ProductName;
                }
            }
        }

        /// <summary>
        /// Starts at Postponed through its initializer; DocumentGroupMode is the enum view and is
        /// notified with it.
        /// </summary>
        private int _DocumentGroupModeValue = (int)EPrintPreparationDocumentGroupMode.Postponed;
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

        /// <summary>
        /// This flag, IsNotificationPanelVisible and IsProductionPanelVisible all start false.
        /// </summary>
        private bool _AutoBuzzNotification;
        [DataMember]
        public bool AutoBuzzNotification
        {
            get { return _AutoBuzzNotification; }
            set
            {
                if (_AutoBuzzNotification == value)
                    return;
                _AutoBuzzNotification = value;
                NotifyPropertyChanged("AutoBuzzNotification");
            }
        }
        private bool _IsNotificationPanelVisible;
        [DataMember]
        public bool IsNotificationPanelVisible
        {
            get { return _IsNotificationPanelVisible; }
            set
            {
                if (_IsNotificationPanelVisible == value)
                    return;
                _IsNotificationPanelVisible = value;
                NotifyPropertyChanged("IsNotificationPanelVisible");
            }
        }

        private int _NotificationPanelModeValue;
        [DataMember]
        public int NotificationPanelModeValue
        {
            get { return _NotificationPanelModeValue; }
            set
            {
                if (_NotificationPanelModeValue == value)
                    return;
                _NotificationPanelModeValue = value;
                NotifyPropertyChanged("NotificationPanelModeValue");
                NotifyPropertyChanged("NotificationPanelMode");
            }
        }
        public EPrintPreparationNotificationPanelMode NotificationPanelMode
        {
            // Reads through NotificationPanelModeValue rather than the field, which gives the same
            // value.
            get { return (EPrintPreparationNotificationPanelMode)NotificationPanelModeValue; }
            set { NotificationPanelModeValue = (int)value; }
        }


        private bool _IsProductionPanelVisible;
        [DataMember]
        public bool IsProductionPanelVisible
        {
            get { return _IsProductionPanelVisible; }
            set
            {
                if (_IsProductionPanelVisible == value)
                    return;
                _IsProductionPanelVisible = value;
                NotifyPropertyChanged("IsProductionPanelVisible");
            }
        }

        private int _ProductionPanelModeValue;
        [DataMember]
        public int ProductionPanelModeValue
        {
            get { return _ProductionPanelModeValue; }
            set
            {
                if (_ProductionPanelModeValue == value)
                    return;
                _ProductionPanelModeValue = value;
                NotifyPropertyChanged("ProductionPanelModeValue");
                NotifyPropertyChanged("ProductionPanelMode");
            }
        }
        public EPrintPreparationProductionPanelMode ProductionPanelMode
        {
            get { return (EPrintPreparationProductionPanelMode)ProductionPanelModeValue; }
            set { ProductionPanelModeValue = (int)value; }
        }
        
        /// <summary>
        /// One stored int drives three read views, ActionOnTouch, TargetSendStatus and
        /// DisplayTargetSendStatus, which is why the setter notifies all of them.
        /// </summary>
        private int _ActionOnTouchValue;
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
                NotifyPropertyChanged("TargetSendStatus");
                NotifyPropertyChanged("DisplayTargetSendStatus");
            }
        }
        public EPrintPreparationSendStatusAction ActionOnTouch
        {
            get { return (EPrintPreparationSendStatusAction)_ActionOnTouchValue; }
            set { ActionOnTouchValue = (int)value; }
        }
        /// <summary>
        /// Reads the same integer as an ESendStatus, so the numeric values of the
        /// EPrintPreparationSendStatusAction members decide which status is the target; renumbering
        /// either enum changes that mapping.
        /// </summary>
        public ESendStatus TargetSendStatus
        {
            get { return ((ESendStatus)_ActionOnTouchValue); }
        }

        /// <summary>
        /// Upper-cased display name from the GetDisplayName extension on TargetSendStatus; it has
        /// no setter and changes only with ActionOnTouchValue.
        /// </summary>
        public string DisplayTargetSendStatus
        {
            get { return TargetSendStatus.GetDisplayName().ToUpper(); }
        }

        /// <summary>
        /// Starts at Preparing; it is stored and notified like ActionOnTouchValue, but no status
        /// views are derived from it.
        /// </summary>
        private int _ActionOnTouchMinValue = (int)EPrintPreparationSendStatusAction.Preparing;
        [DataMember]
        public int ActionOnTouchMinValue
        {
            get { return _ActionOnTouchMinValue; }
            set
            {
                if (_ActionOnTouchMinValue == value)
                    return;
                _ActionOnTouchMinValue = value;
                NotifyPropertyChanged("ActionOnTouchMinValue");
                NotifyPropertyChanged("ActionOnTouchMin");
            }
        }

        public EPrintPreparationSendStatusAction ActionOnTouchMin
        {
            get { return (EPrintPreparationSendStatusAction)_ActionOnTouchMinValue; }
            set { ActionOnTouchMinValue = (int)value; }
        }

        private bool _SetToReadyFirst;
        [DataMember]
        public bool SetToReadyFirst
        {
            get { return _SetToReadyFirst; }
            set
            {
                if (_SetToReadyFirst == value)
                    return;
                _SetToReadyFirst = value;
                NotifyPropertyChanged("SetToReadyFirst");
            }
        }

        private bool _AutoPrintNotification;
        [DataMember]
        public bool AutoPrintNotification
        {
            get { return _AutoPrintNotification; }
            set
            {
                if (_AutoPrintNotification == value)
                    return;
                _AutoPrintNotification = value;
                NotifyPropertyChanged("AutoPrintNotification");
            }
        }

        private bool _PrintLabelOnClosingAction;
        [DataMember]
        public bool PrintLabelOnClosingAction
        {
            get { return _PrintLabelOnClosingAction; }
            set
            {
                if (_PrintLabelOnClosingAction == value)
                    return;
                _PrintLabelOnClosingAction = value;
                NotifyPropertyChanged("PrintLabelOnClosingAction");
            }
        }

        private bool _PrintOrderOnClosingAction;
        [DataMember]
        public bool PrintOrderOnClosingAction
        {
            get { return _PrintOrderOnClosingAction; }
            set
            {
                if (_PrintOrderOnClosingAction == value)
                    return;
                _PrintOrderOnClosingAction = value;
                NotifyPropertyChanged("PrintOrderOnClosingAction");
            }
        }

        /// <summary>
        /// IsTransferActionOnClosing is computed from this field, so it is notified here.
        /// </summary>
        private int _ActionOnClosingValue;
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
                NotifyPropertyChanged("IsTransferActionOnClosing");
            }
        }
        public EPrintPreparationClosingAction ActionOnClosing
        {
            get { return (EPrintPreparationClosingAction)_ActionOnClosingValue; }
            set { ActionOnClosingValue = (int)value; }
        }

        /// <summary>
        /// True only for the Transfer closing action; it has no setter and changes only through
        /// ActionOnClosing or ActionOnClosingValue.
        /// </summary>
        public bool IsTransferActionOnClosing
        {
            get { return ActionOnClosing == EPrintPreparationClosingAction.Transfer; }
        }

        /// <summary>
        /// Stored and cast like PrintLocationValues, but it starts at zero, with no location bit
        /// set.
        /// </summary>
        private int _TargetTransferPrintLocationValue;
        [DataMember]
        public int TargetTransferPrintLocationValue
        {
            get { return _TargetTransferPrintLocationValue; }
            set
            {
                if( _TargetTransferPrintLocationValue == value)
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

        /// <summary>
        /// Starts at InPreparation through its initializer, with TargetTransferSendStatus as its
        /// enum view.
        /// </summary>
        private int _TargetTransferSendStatusValue = (int)ESendStatus.InPreparation;
        [DataMember]
        public int TargetTransferSendStatusValue
        {
            get { return _TargetTransferSendStatusValue; }
            set
            {
                if( _TargetTransferSendStatusValue == value)
                    return;
                _TargetTransferSendStatusValue = value;
                NotifyPropertyChanged("TargetTransferSendStatusValue");
                NotifyPropertyChanged("TargetTransferSendStatus");
            }
        }

        public ESendStatus TargetTransferSendStatus
        {
            get { return (ESendStatus)_TargetTransferSendStatusValue; }
            set { TargetTransferSendStatusValue = (int)value; }
        }


        private bool _PrintInternalCode;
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

        private bool _PrintLogo;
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

        /// <summary>
        /// The default true comes from the constructor, not from a field initializer.
        /// </summary>
        private bool _PrintName;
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
        private bool _PrintNameBarCode;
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

        /// <summary>
        /// Null until set, because neither the constructor nor an initializer assigns it.
        /// </summary>
        private string _PrintPreparation_Footer;
        [DataMember]
        public string PrintPreparation_Footer
        {
            get { return _PrintPreparation_Footer; }
            set
            {
                if (_PrintPreparation_Footer == value)
                    return;
                _PrintPreparation_Footer = value;
                NotifyPropertyChanged("PrintPreparation_Footer");
            }
        }

        /// <summary>
        /// Starts true through its initializer, as does PrintCustomerComment below.
        /// </summary>
        private bool _PrintSalesOrderInformation = true;
        [DataMember]
        public bool PrintSalesOrderInformation
        {
            get { return _PrintSalesOrderInformation; }
            set
            {
                if( _PrintSalesOrderInformation == value)
                    return;
                _PrintSalesOrderInformation = value;
                NotifyPropertyChanged("PrintSalesOrderInformation");
            }
        }

        private bool _PrintCustomerComment = true;
        [DataMember]
        public bool PrintCustomerComment
        {
            get { return _PrintCustomerComment; }
            set
            {
                if( _PrintCustomerComment == value)
                    return;
                _PrintCustomerComment = value;
                NotifyPropertyChanged("PrintCustomerComment");
            }
        }
        
        private bool _Behaviour_PrintSyncDetails;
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

        private bool _Behaviour_ReverseBlock;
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

        /// <summary>
        /// Set false in the constructor; the two font-size flags that follow have no explicit
        /// default and start false.
        /// </summary>
        private bool _PrintPreparation_EnableMinHeight;
        [DataMember]
        public bool PrintPreparation_EnableMinHeight
        {
            get { return _PrintPreparation_EnableMinHeight; }
            set
            {
                if (_PrintPreparation_EnableMinHeight == value)
                    return;
                _PrintPreparation_EnableMinHeight = value;
                NotifyPropertyChanged(nameof(PrintPreparation_EnableMinHeight));
            }
        }
        private bool _PrintPreparation_IsDetailFontSizeEqualRoot;
        [DataMember]
        public bool PrintPreparation_IsDetailFontSizeEqualRoot
        {
            get { return _PrintPreparation_IsDetailFontSizeEqualRoot; }
            set
            {
                if (_PrintPreparation_IsDetailFontSizeEqualRoot == value)
                    return;
                _PrintPreparation_IsDetailFontSizeEqualRoot = value;
                NotifyPropertyChanged(nameof(PrintPreparation_IsDetailFontSizeEqualRoot));
            }
        }
        private bool _PrintPreparation_IsSyncItemFontSizeEqualRoot;
        [DataMember]
        public bool PrintPreparation_IsSyncItemFontSizeEqualRoot
        {
            get { return _PrintPreparation_IsSyncItemFontSizeEqualRoot; }
            set
            {
                if (_PrintPreparation_IsSyncItemFontSizeEqualRoot == value)
                    return;
                _PrintPreparation_IsSyncItemFontSizeEqualRoot = value;
                NotifyPropertyChanged(nameof(PrintPreparation_IsSyncItemFontSizeEqualRoot));
            }
        }

        /// <summary>
        /// Set to 42 by the constructor; there is no range check, so any int is kept, including
        /// zero or negative values.
        /// </summary>
        private int _PrintPreparation_CPL;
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

        /// <summary>
        /// Integer code for the print font size; the three Is*_FontSize getters map 2, 0 and 1 to
        /// named sizes. The constructor does not set it, so it starts at 0.
        /// </summary>
        private int _PrintPreparation_FontSize;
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
                // The size name and the three size flags all derive from this value, so they are
                // notified together.
                NotifyPropertyChanged("PrintPreparation_FontSizeName");
                NotifyPropertyChanged("IsNormal_PrintPreparation_FontSize");
                NotifyPropertyChanged("IsNormalPlus_PrintPreparation_FontSize");
                NotifyPropertyChanged("IsDoubleWidthAndHeight_PrintPreparation_FontSize");
            }
        }
        /// <summary>
        /// Maps the code to a label: 2 gives "NORMAL", 0 gives "GRANDE", 1 gives "TRES GRANDE" and
        /// any other value an empty string; with the default 0 the label is "GRANDE".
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
        /// This flag, HidePreparingAndMore and OrderByPlanificationDate all start false through
        /// their initializers.
        /// </summary>
        private bool _HideReadyAndMore = false;
        [DataMember]
        public bool HideReadyAndMore
        {
            get { return _HideReadyAndMore; }
            set
            {
                if (_HideReadyAndMore == value)
                    return;
                _HideReadyAndMore = value;
                NotifyPropertyChanged("HideReadyAndMore");
            }
        }

        private bool _HidePreparingAndMore = false;
        [DataMember]
        public bool HidePreparingAndMore
        {
            get { return _HidePreparingAndMore; }
            set
            {
                if (_HidePreparingAndMore == value)
                    return;
                _HidePreparingAndMore = value;
                NotifyPropertyChanged("HidePreparingAndMore");
            }
        }

        private bool _OrderByPlanificationDate = false;
        [DataMember]
        public bool OrderByPlanificationDate
        {
            get { return _OrderByPlanificationDate; }
            set
            {
                if (_OrderByPlanificationDate == value)
                    return;
                _OrderByPlanificationDate = value;
                NotifyPropertyChanged(nameof(OrderByPlanificationDate));
            }
        }
        #endregion

        /// <summary>
        /// The info, warn and alert minutes default to 0, 1 and 2; no order between the three is
        /// enforced, so a setter can leave warn above alert.
        /// </summary>
        private int _ShowInfoInMin = 0;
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
        private int _ShowWarnInMin= 1;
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
        private int _ShowAlertInMin= 2;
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

        /// <summary>
        /// Defaults to 15; DisplayedHorizon is built from this value, so it is notified along with
        /// it.
        /// </summary>
        private int _HorizonInMin=15;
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
                NotifyPropertyChanged("DisplayedHorizon");
            }
        }

        /// <summary>
        /// Defaults to 6 and has no range check.
        /// </summary>
        private int _RefreshStatusesIntervalInS = 6;
        [DataMember]
        public int RefreshStatusesIntervalInS
        {
            get { return _RefreshStatusesIntervalInS; }
            set
            {
                if (_RefreshStatusesIntervalInS == value)
                    return;
                _RefreshStatusesIntervalInS = value;
                NotifyPropertyChanged("RefreshStatusesIntervalInS");
            }
        }
        
        /// <summary>
        /// Below 60 the text is the number plus " MINUTES", so 15 gives "15 MINUTES"; from 60 up it
        /// is whole hours, "H" and two-digit minutes, so 60 gives "1H00", 90 gives "1H30" and 125
        /// gives "2H05".
        /// </summary>
        public string DisplayedHorizon
        {
            get
            {
                if (HorizonInMin < 60)
                {
                    return HorizonInMin.ToString() + " MINUTES";
                }
                else
                {
                    // Math.Floor on TotalHours keeps hours past a day in one number: 1500 minutes
                    // gives "25H00", where TimeSpan.Hours would give 1.
                    var time = TimeSpan.FromMinutes(HorizonInMin);
                    return string.Format("{0}H{1}", Math.Floor(time.TotalHours), time.Minutes.ToString("00"));
                }
            }
        }


        /// <summary>
        /// Returns the serialized text, so string conversion shows the full settings and Clone and
        /// Synchronize depend on it.
        /// </summary>
        public override string ToString()
        {
            return PreparationPrinterOrderScreenOptions.Serialize(this);
        }

        /// <summary>
        /// Copies by serializing and then deserializing, giving a separate instance that holds
        /// exactly what that round trip keeps.
        /// </summary>
        public PreparationPrinterOrderScreenOptions Clone()
        {
            return Deserialize(ToString());
        }

        /// <summary>
        /// Tests the locations in a fixed order, four kitchen, four bar, then four preparation
        /// printers, and returns the first whose bits are all present in PrintLocationValues. For
        /// example, a value holding BarPrinter2 and PrepaPrinter1 returns BarPrinter2.
        /// </summary>
        public EPrintLocation GetFirstSelectedPrintLocation()
        {
            if ((PrintLocationValues & (int)EPrintLocation.KitchenPrinter1) == (int)EPrintLocation.KitchenPrinter1)
            {
                return EPrintLocation.KitchenPrinter1;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.KitchenPrinter2) == (int)EPrintLocation.KitchenPrinter2)
            {
                return EPrintLocation.KitchenPrinter2;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.KitchenPrinter3) == (int)EPrintLocation.KitchenPrinter3)
            {
                return EPrintLocation.KitchenPrinter3;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.KitchenPrinter4) == (int)EPrintLocation.KitchenPrinter4)
            {
                return EPrintLocation.KitchenPrinter4;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.BarPrinter1) == (int)EPrintLocation.BarPrinter1)
            {
                return EPrintLocation.BarPrinter1;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.BarPrinter2) == (int)EPrintLocation.BarPrinter2)
            {
                return EPrintLocation.BarPrinter2;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.BarPrinter3) == (int)EPrintLocation.BarPrinter3)
            {
                return EPrintLocation.BarPrinter3;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.BarPrinter4) == (int)EPrintLocation.BarPrinter4)
            {
                return EPrintLocation.BarPrinter4;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.PrepaPrinter1) == (int)EPrintLocation.PrepaPrinter1)
            {
                return EPrintLocation.PrepaPrinter1;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.PrepaPrinter2) == (int)EPrintLocation.PrepaPrinter2)
            {
                return EPrintLocation.PrepaPrinter2;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.PrepaPrinter3) == (int)EPrintLocation.PrepaPrinter3)
            {
                return EPrintLocation.PrepaPrinter3;
            }
            else if ((PrintLocationValues & (int)EPrintLocation.PrepaPrinter4) == (int)EPrintLocation.PrepaPrinter4)
            {
                return EPrintLocation.PrepaPrinter4;
            }
            else
            {
                // Reached when none of the twelve checks match, including a value of zero, so the
                // result alone does not tell an empty selection apart from KitchenPrinter1.
                return EPrintLocation.KitchenPrinter1;
            }
        }
        #region Screen Display Part
        private bool _IsCustomScreenSize;
        [DataMember]
        public bool IsCustomScreenSize
        {
            get { return _IsCustomScreenSize; }
            set
            {
                if (_IsCustomScreenSize == value)
                    return;
                _IsCustomScreenSize = value;
                NotifyPropertyChanged("IsCustomScreenSize");
            }
        }
        private double _ScreenHeight;
        [DataMember]
        public double ScreenHeight
        {
            get { return _ScreenHeight; }
            set
            {
                // Heights below 366 or above 2400 are dropped without notice, so the old value
                // stays and no notification is raised; setting 300 leaves 768.
                if (value < 366 || value > 2400)
                    return;
                if (_ScreenHeight == value)
                    return;
                _ScreenHeight = value;
                NotifyPropertyChanged("ScreenHeight");
            }
        }
        private double _ScreenWidth;
        [DataMember]
        public double ScreenWidth
        {
            get { return _ScreenWidth; }
            set
            {
                // Widths outside 512 to 4092 are dropped the same way.
                if (value < 512 || value > 4092)
                    return;
                if (_ScreenWidth == value)
                    return;
                _ScreenWidth = value;
                NotifyPropertyChanged("ScreenWidth");
            }
        }
        private double _LevelHeaderHeight;
        [DataMember]
        public double LevelHeaderHeight
        {
            get { return _LevelHeaderHeight; }
            set
            {
                // Accepts 30 to 100 inclusive, so the default 30 sits on the lower edge.
                if (value < 30 || value > 100)
                    return;
                if (_LevelHeaderHeight == value)
                    return;
                _LevelHeaderHeight = value;
                NotifyPropertyChanged("LevelHeaderHeight");
            }
        }
        private double _LineFontSize;
        [DataMember]
        public double LineFontSize
        {
            get { return _LineFontSize; }
            set
            {
                // Accepts 14 to 64 inclusive and ignores any other value.
                if (value < 14 || value > 64)
                    return;
                if (_LineFontSize == value)
                    return;
                _LineFontSize = value;
                NotifyPropertyChanged("LineFontSize");
                // DetailFontSize and LineFontStretch are computed from this size, so both are
                // notified with it.
                NotifyPropertyChanged("DetailFontSize");
                NotifyPropertyChanged("LineFontStretch");
            }
        }
        public double DetailFontSize
        {
            get
            {
                // Detail text is 80% of the line size, so 18 gives 14.4; the result is not
                // clamped, so the line minimum 14 gives 11.2.
                return LineFontSize * 0.8;
            }
        }
        public EFontStretch LineFontStretch
        {
            get
            {
                // Larger fonts get a narrower stretch: above 20 is UltraCondensed, above 18 up to
                // 20 is Condensed, and 18 or less is Normal. The default 18 is therefore Normal,
                // and 20 is Condensed.
                if (LineFontSize > 20)
                    return EFontStretch.UltraCondensed;
                else if (LineFontSize > 18)
                    return EFontStretch.Condensed;
                else
                    return EFontStretch.Normal;
            }
        }
        #endregion

    }
}
