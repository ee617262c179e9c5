/*
 * Holds the per-function security settings as a bindable object that round-trips through JSON.
 * Deserialize builds an instance from a JSON string, or a constructor-default one when the string
 * is null or empty, and Serialize and ToString turn it back into JSON. Several guarded functions
 * are described by a boolean switch, a code string and an int check value; the int has a typed
 * ESecurityCodeCheck view, and for many groups a boolean tells whether it equals that function's
 * own code kind. Every setter calls NotifyPropertyChanged only when the value actually changes.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Because the class carries [DataContract], Newtonsoft.Json serializes only the members marked
    /// [DataMember]. The stored check ints travel in the JSON, while the *CheckEnum and
    /// Is*CodeCheck properties are left out and are recomputed from those ints after loading.
    /// </summary>
    [DataContract]
    public sealed class FunctionSecurityOptions : BaseObject
    {
        /// <summary>
        /// Backing fields for the flag and code properties. Every bool starts false and
        /// MaxNoteCount starts null. The code strings the constructor does not seed
        /// (EndOfServiceCode, PrintNoteCode, ShutdownCode, AdminFunctionCode) stay null until they
        /// are set or loaded from JSON.
        /// </summary>
        private bool _IsOpenDrawerSecured;
        private string _OpenDrawerCode;
        private bool _IsEndOfServiceSecured;
        private string _EndOfServiceCode;
        private string _AdminCode;
        private string _ManagerCode;
        private bool _IsDiscountSecured;
        private bool _IsChangeQtySecured;
        private bool _IsChangePreparingQtySecured;
        private string _SalesCode;
        private string _DiscountCode;
        private int? _MaxNoteCount;
        private string _PrintNoteCode;
        private bool _IsCancelSalesOrderSecured;
        private string _CancelSalesOrderCode;
        private bool _IsProofSecured;
        private string _ProofCode;
        private bool _IsManualCBValidationSecured;
        private bool _IsCashAutomateRefundSecured;
        private bool _IsShutdownSecured;
        private string _ShutdownCode;
        private bool _IsConnectionByCodeEnabled;
        private bool _IsPointOfSalesFromNoteMaidSecured;
        private string _PointOfSalesFromNoteMaidCode;
        private bool _IsPointOfSalesFromNoteMaidVisible;
        private bool _IsAutoTransfert;
        private bool _QuitPrimaryApp;
        private bool _IsAdminFunctionSecured;
        private string _AdminFunctionCode;

        /// <summary>
        /// Null or empty input yields a fresh constructor-default instance instead of an error.
        /// Otherwise Newtonsoft.Json runs the parameterless constructor and then sets, through
        /// their setters, only the members present in the text, so missing keys keep their
        /// defaults. For example, {"IsDiscountSecured":true} gives IsDiscountSecured true,
        /// DiscountCode "789" and DiscountCheck equal to ESecurityCodeCheck.DiscountCode. The JSON
        /// literal null returns null, and malformed text makes JsonConvert throw.
        /// </summary>
        public static FunctionSecurityOptions Deserialize(string optionsInJson)
        {
            if (!string.IsNullOrEmpty(optionsInJson))
                return JsonConvert.DeserializeObject<FunctionSecurityOptions>(optionsInJson);
            else
                return new FunctionSecurityOptions();
        }

        /// <summary>
        /// Writes only [DataMember] members. A null argument produces the text "null", which
        /// Deserialize turns back into null rather than into a default instance, so callers reading
        /// the result should expect either.
        /// </summary>
        public static string Serialize(FunctionSecurityOptions options)
        {
            return JsonConvert.SerializeObject(options);
        }

        /// <summary>
        /// Seeds the code strings that a new or empty-JSON instance starts with. OpenDrawerCode,
        /// DiscountCode, AdminCode, CancelSalesOrderCode, ProofCode and
        /// PointOfSalesFromNoteMaidCode share one default, while SalesCode and ManagerCode each get
        /// their own. These assignments go through the setters, and each field is still null, so
        /// each one calls NotifyPropertyChanged during construction. The *Check ints come from
        /// field initializers, which have already run before this body.
        /// </summary>
        public FunctionSecurityOptions()
        {
            OpenDrawerCode = "789";
            DiscountCode = "789";
            AdminCode = "789";
            CancelSalesOrderCode = "789";
            ProofCode = "789";
            PointOfSalesFromNoteMaidCode = "789";
            SalesCode = "123";
            ManagerCode = "456";
            // The field is already false, so this assignment finds no change and skips
            // NotifyPropertyChanged; the value stays as it was.
            QuitPrimaryApp = false;
        }

        /// <summary>
        /// Persisted properties share one setter pattern: compare, store, then pass the property's
        /// name as a string literal to NotifyPropertyChanged. Re-assigning an equal value does
        /// nothing. Renaming a property means updating its literal by hand, since nothing ties the
        /// two together at compile time.
        /// </summary>
        [DataMember]
        public bool IsOpenDrawerSecured
        {
            get { return _IsOpenDrawerSecured; }
            set
            {
                if (_IsOpenDrawerSecured != value)
                {
                    _IsOpenDrawerSecured = value;
                    NotifyPropertyChanged("IsOpenDrawerSecured");
                }
            }
        }

        [DataMember]
        public string OpenDrawerCode
        {
            get { return _OpenDrawerCode; }
            set
            {
                // Strings compare by value here, so assigning an equal but separately built string
                // is not a change. Null and empty are different values, so switching between them
                // notifies.
                if (_OpenDrawerCode != value)
                {
                    _OpenDrawerCode = value;
                    NotifyPropertyChanged("OpenDrawerCode");
                }
            }
        }

        /// <summary>
        /// Stored as an int so the JSON holds a plain number. The initializer picks
        /// ESecurityCodeCheck.OpenDrawerCode, which makes IsOpenDrawerCodeCheck true on every new
        /// or empty-JSON instance.
        /// </summary>
        private int _OpenDrawerCheck = (int)ESecurityCodeCheck.OpenDrawerCode;

        [DataMember]
        public int OpenDrawerCheck
        {
            get { return _OpenDrawerCheck; }
            set
            {
                if (_OpenDrawerCheck != value)
                {
                    // Besides its own name, the setter notifies OpenDrawerCheckEnum and
                    // IsOpenDrawerCodeCheck, because both are computed from this int. The enum
                    // setter routes through here, so either entry point raises all three
                    // notifications.
                    _OpenDrawerCheck = value;
                    NotifyPropertyChanged("OpenDrawerCheck");
                    NotifyPropertyChanged("OpenDrawerCheckEnum");
                    NotifyPropertyChanged("IsOpenDrawerCodeCheck");
                }
            }
        }

        /// <summary>
        /// Typed view over OpenDrawerCheck. The cast accepts any int, so a number from JSON that
        /// has no named ESecurityCodeCheck member still comes back as an enum value without error.
        /// </summary>
        public ESecurityCodeCheck OpenDrawerCheckEnum
        {
            get { return (ESecurityCodeCheck)OpenDrawerCheck; }
            set { OpenDrawerCheck = (int)value; }
        }

        /// <summary>
        /// True only while the stored check equals ESecurityCodeCheck.OpenDrawerCode. For example,
        /// setting OpenDrawerCheckEnum to ESecurityCodeCheck.DiscountCode makes it false, and the
        /// change is notified through the int setter.
        /// </summary>
        public bool IsOpenDrawerCodeCheck
        {
            get { return OpenDrawerCheckEnum == ESecurityCodeCheck.OpenDrawerCode; }
        }

        [DataMember]
        public bool IsEndOfServiceSecured
        {
            get { return _IsEndOfServiceSecured; }
            set
            {
                if (_IsEndOfServiceSecured != value)
                {
                    _IsEndOfServiceSecured = value;
                    NotifyPropertyChanged("IsEndOfServiceSecured");
                }
            }
        }

        [DataMember]
        public string EndOfServiceCode
        {
            get { return _EndOfServiceCode; }
            set
            {
                if (_EndOfServiceCode != value)
                {
                    _EndOfServiceCode = value;
                    NotifyPropertyChanged("EndOfServiceCode");
                }
            }
        }

        /// <summary>
        /// Defaults to ESecurityCodeCheck.EndOfServiceCode, so IsEndOfServiceCodeCheck starts true
        /// even though EndOfServiceCode itself has no constructor default and starts null.
        /// </summary>
        private int _EndOfServiceCheck = (int)ESecurityCodeCheck.EndOfServiceCode;

        [DataMember]
        public int EndOfServiceCheck
        {
            get { return _EndOfServiceCheck; }
            set
            {
                if (_EndOfServiceCheck != value)
                {
                    _EndOfServiceCheck = value;
                    NotifyPropertyChanged("EndOfServiceCheck");
                    NotifyPropertyChanged("EndOfServiceCheckEnum");
                    NotifyPropertyChanged("IsEndOfServiceCodeCheck");
                }
            }
        }

        public ESecurityCodeCheck EndOfServiceCheckEnum
        {
            get { return (ESecurityCodeCheck)EndOfServiceCheck; }
            set { EndOfServiceCheck = (int)value; }
        }

        public bool IsEndOfServiceCodeCheck
        {
            get { return EndOfServiceCheckEnum == ESecurityCodeCheck.EndOfServiceCode; }
        }

        /// <summary>
        /// AdminCode is a field of its own. It starts with the same default string as several other
        /// codes, but changing it leaves OpenDrawerCode, DiscountCode and the rest untouched. It is
        /// also separate from AdminFunctionCode, which has no default.
        /// </summary>
        [DataMember]
        public string AdminCode
        {
            get { return _AdminCode; }
            set
            {
                if (_AdminCode != value)
                {
                    _AdminCode = value;
                    NotifyPropertyChanged("AdminCode");
                }
            }
        }

        [DataMember]
        public string ManagerCode
        {
            get { return _ManagerCode; }
            set
            {
                if (_ManagerCode != value)
                {
                    _ManagerCode = value;
                    NotifyPropertyChanged("ManagerCode");
                }
            }
        }
 
        [DataMember]
        public bool IsDiscountSecured
        {
            get { return _IsDiscountSecured; }
            set
            {
                if (_IsDiscountSecured != value)
                {
                    _IsDiscountSecured = value;
                    NotifyPropertyChanged("IsDiscountSecured");
                }
            }
        }

        /// <summary>
        /// Defaults to ESecurityCodeCheck.DiscountCode, so a new instance reports
        /// IsDiscountCodeCheck true.
        /// </summary>
        private int _DiscountCheck = (int)ESecurityCodeCheck.DiscountCode;

        [DataMember]
        public int DiscountCheck
        {
            get { return _DiscountCheck; }
            set
            {
                if (_DiscountCheck != value)
                {
                    // Notifies DiscountCheck, IsDiscountCodeCheck and DiscountCheckEnum, which
                    // covers both properties derived from this int.
                    _DiscountCheck = value;
                    NotifyPropertyChanged("DiscountCheck");
                    NotifyPropertyChanged("IsDiscountCodeCheck");
                    NotifyPropertyChanged("DiscountCheckEnum");
                }
            }
        }

        public bool IsDiscountCodeCheck
        {
            get { return DiscountCheckEnum == ESecurityCodeCheck.DiscountCode; }
        }

        public ESecurityCodeCheck DiscountCheckEnum
        {
            get { return (ESecurityCodeCheck)DiscountCheck; }
            set { DiscountCheck = (int)value; }
        }

        [DataMember]
        public bool IsChangeQtySecured
        {
            get { return _IsChangeQtySecured; }
            set
            {
                if (_IsChangeQtySecured != value)
                {
                    _IsChangeQtySecured = value;
                    NotifyPropertyChanged("IsChangeQtySecured");
                }
            }
        }

        /// <summary>
        /// Defaults to ESecurityCodeCheck.ChangeQtyCode. This group has no matching Is*CodeCheck
        /// property, so the setter notifies only ChangeQtyCheck and ChangeQtyCheckEnum.
        /// </summary>
        private int _ChangeQtyCheck = (int)ESecurityCodeCheck.ChangeQtyCode;

        [DataMember]
        public int ChangeQtyCheck
        {
            get { return _ChangeQtyCheck; }
            set
            {
                if (_ChangeQtyCheck != value)
                {
                    _ChangeQtyCheck = value;
                    NotifyPropertyChanged("ChangeQtyCheck");
                    NotifyPropertyChanged("ChangeQtyCheckEnum");
                }
            }
        }

        public ESecurityCodeCheck ChangeQtyCheckEnum
        {
            get { return (ESecurityCodeCheck)ChangeQtyCheck; }
            set { ChangeQtyCheck = (int)value; }
        }

        [DataMember]
        public bool IsChangePreparingQtySecured
        {
            get { return _IsChangePreparingQtySecured; }
            set
            {
                if (_IsChangePreparingQtySecured != value)
                {
                    _IsChangePreparingQtySecured = value;
                    NotifyPropertyChanged("IsChangePreparingQtySecured");
                }
            }
        }

        /// <summary>
        /// Starts at ESecurityCodeCheck.ChangeQtyCode, the same kind as ChangeQtyCheck. The two
        /// ints are stored, serialized and notified independently, so changing one leaves the other
        /// as it was.
        /// </summary>
        private int _ChangePreparingQtyCheck = (int)ESecurityCodeCheck.ChangeQtyCode;

        [DataMember]
        public int ChangePreparingQtyCheck
        {
            get { return _ChangePreparingQtyCheck; }
            set
            {
                if (_ChangePreparingQtyCheck != value)
                {
                    _ChangePreparingQtyCheck = value;
                    NotifyPropertyChanged("ChangePreparingQtyCheck");
                    NotifyPropertyChanged("ChangePreparingQtyCheckEnum");
                }
            }
        }

        public ESecurityCodeCheck ChangePreparingQtyCheckEnum
        {
            get { return (ESecurityCodeCheck)ChangePreparingQtyCheck; }
            set { ChangePreparingQtyCheck = (int)value; }
        }

        [DataMember]
        public string SalesCode
        {
            get { return _SalesCode; }
            set
            {
                if (_SalesCode != value)
                {
                    _SalesCode = value;
                    NotifyPropertyChanged("SalesCode");
                }
            }
        }

        [DataMember]
        public string DiscountCode
        {
            get { return _DiscountCode; }
            set
            {
                if (_DiscountCode != value)
                {
                    _DiscountCode = value;
                    NotifyPropertyChanged("DiscountCode");
                }
            }
        }

        /// <summary>
        /// The lifted != on int? treats null and any number as different and treats two nulls as
        /// equal. So clearing a set value to null notifies, while clearing it again does nothing.
        /// There is no constructor default, so it stays null unless loaded.
        /// </summary>
        [DataMember]
        public int? MaxNoteCount
        {
            get { return _MaxNoteCount; }
            set
            {
                if (_MaxNoteCount != value)
                {
                    _MaxNoteCount = value;
                    NotifyPropertyChanged("MaxNoteCount");
                }
            }
        }

        /// <summary>
        /// Defaults to ESecurityCodeCheck.PrintNoteCode. This group has a code string and a check
        /// value but no Is*Secured flag in this class.
        /// </summary>
        private int _PrintNoteCheck = (int)ESecurityCodeCheck.PrintNoteCode;

        [DataMember]
        public string PrintNoteCode
        {
            get { return _PrintNoteCode; }
            set
            {
                if (_PrintNoteCode != value)
                {
                    _PrintNoteCode = value;
                    NotifyPropertyChanged("PrintNoteCode");
                }
            }
        }

        [DataMember]
        public int PrintNoteCheck
        {
            get { return _PrintNoteCheck; }
            set
            {
                if (_PrintNoteCheck != value)
                {
                    _PrintNoteCheck = value;
                    NotifyPropertyChanged("PrintNoteCheck");
                    NotifyPropertyChanged("PrintNoteCheckEnum");
                    NotifyPropertyChanged("IsPrintNoteCodeCheck");
                }
            }
        }

        public ESecurityCodeCheck PrintNoteCheckEnum
        {
            get { return (ESecurityCodeCheck)PrintNoteCheck; }
            set { PrintNoteCheck = (int)value; }
        }

        public bool IsPrintNoteCodeCheck
        {
            get { return PrintNoteCheckEnum == ESecurityCodeCheck.PrintNoteCode; }
        }

        [DataMember]
        public bool IsCancelSalesOrderSecured
        {
            get { return _IsCancelSalesOrderSecured; }
            set
            {
                if (_IsCancelSalesOrderSecured != value)
                {
                    _IsCancelSalesOrderSecured = value;
                    NotifyPropertyChanged("IsCancelSalesOrderSecured");
                }
            }
        }

        /// <summary>
        /// Defaults to ESecurityCodeCheck.CancelCode. IsCancelSalesOrderCodeCheck compares against
        /// that same member, so the default instance reports it true.
        /// </summary>
        private int _CancelSalesOrderCheck = (int)ESecurityCodeCheck.CancelCode;

        [DataMember]
        public int CancelSalesOrderCheck
        {
            get { return _CancelSalesOrderCheck; }
            set
            {
                if (_CancelSalesOrderCheck != value)
                {
                    _CancelSalesOrderCheck = value;
                    NotifyPropertyChanged("CancelSalesOrderCheck");
                    NotifyPropertyChanged("CancelSalesOrderCheckEnum");
                    NotifyPropertyChanged("IsCancelSalesOrderCodeCheck");
                }
            }
        }

        public ESecurityCodeCheck CancelSalesOrderCheckEnum
        {
            get { return (ESecurityCodeCheck)CancelSalesOrderCheck; }
            set { CancelSalesOrderCheck = (int)value; }
        }

        public bool IsCancelSalesOrderCodeCheck
        {
            get { return CancelSalesOrderCheckEnum == ESecurityCodeCheck.CancelCode; }
        }

        [DataMember]
        public string CancelSalesOrderCode
        {
            get { return _CancelSalesOrderCode; }
            set
            {
                if (_CancelSalesOrderCode != value)
                {
                    _CancelSalesOrderCode = value;
                    NotifyPropertyChanged("CancelSalesOrderCode");
                }
            }
        }

        [DataMember]
        public bool IsProofSecured
        {
            get { return _IsProofSecured; }
            set
            {
                if (_IsProofSecured != value)
                {
                    _IsProofSecured = value;
                    NotifyPropertyChanged("IsProofSecured");
                }
            }
        }

        [DataMember]
        public string ProofCode
        {
            get { return _ProofCode; }
            set
            {
                if (_ProofCode != value)
                {
                    _ProofCode = value;
                    NotifyPropertyChanged("ProofCode");
                }
            }
        }

        private int _ProofCheck = (int)ESecurityCodeCheck.ProofCode;

        [DataMember]
        public int ProofCheck
        {
            get { return _ProofCheck; }
            set
            {
                if (_ProofCheck != value)
                {
                    _ProofCheck = value;
                    NotifyPropertyChanged("ProofCheck");
                    NotifyPropertyChanged("ProofCheckEnum");
                    NotifyPropertyChanged("IsProofCodeCheck");
                }
            }
        }

        public ESecurityCodeCheck ProofCheckEnum
        {
            get { return (ESecurityCodeCheck)ProofCheck; }
            set { ProofCheck = (int)value; }
        }

        public bool IsProofCodeCheck
        {
            get { return ProofCheckEnum == ESecurityCodeCheck.ProofCode; }
        }

        /// <summary>
        /// Flag-only setting, like IsCashAutomateRefundSecured below. Neither has a code string or
        /// check value in this class, and both start false.
        /// </summary>
        [DataMember]
        public bool IsManualCBValidationSecured
        {
            get { return _IsManualCBValidationSecured; }
            set
            {
                if (_IsManualCBValidationSecured != value)
                {
                    _IsManualCBValidationSecured = value;
                    NotifyPropertyChanged("IsManualCBValidationSecured");
                }
            }
        }

        [DataMember]
        public bool IsCashAutomateRefundSecured
        {
            get { return _IsCashAutomateRefundSecured; }
            set
            {
                if (_IsCashAutomateRefundSecured != value)
                {
                    _IsCashAutomateRefundSecured = value;
                    NotifyPropertyChanged("IsCashAutomateRefundSecured");
                }
            }
        }

        [DataMember]
        public bool IsShutdownSecured
        {
            get { return _IsShutdownSecured; }
            set
            {
                if (_IsShutdownSecured != value)
                {
                    _IsShutdownSecured = value;
                    NotifyPropertyChanged("IsShutdownSecured");
                }
            }
        }

        [DataMember]
        public string ShutdownCode
        {
            get { return _ShutdownCode; }
            set
            {
                if (_ShutdownCode != value)
                {
                    _ShutdownCode = value;
                    NotifyPropertyChanged("ShutdownCode");
                }
            }
        }

        /// <summary>
        /// Defaults to ESecurityCodeCheck.ShutdownCode; ShutdownCode itself starts null.
        /// </summary>
        private int _ShutdownCheck = (int)ESecurityCodeCheck.ShutdownCode;

        [DataMember]
        public int ShutdownCheck
        {
            get { return _ShutdownCheck; }
            set
            {
                if (_ShutdownCheck != value)
                {
                    _ShutdownCheck = value;
                    NotifyPropertyChanged("ShutdownCheck");
                    NotifyPropertyChanged("ShutdownCheckEnum");
                    NotifyPropertyChanged("IsShutdownCodeCheck");
                }
            }
        }

        public ESecurityCodeCheck ShutdownCheckEnum
        {
            get { return (ESecurityCodeCheck)ShutdownCheck; }
            set { ShutdownCheck = (int)value; }
        }

        public bool IsShutdownCodeCheck
        {
            get { return ShutdownCheckEnum == ESecurityCodeCheck.ShutdownCode; }
        }


        /// <summary>
        /// Plain persisted flag with no code or check of its own; starts false.
        /// </summary>
        [DataMember]
        public bool IsConnectionByCodeEnabled
        {
            get { return _IsConnectionByCodeEnabled; }
            set
            {
                if (_IsConnectionByCodeEnabled != value)
                {
                    _IsConnectionByCodeEnabled = value;
                    NotifyPropertyChanged("IsConnectionByCodeEnabled");
                }
            }
        }

        /// <summary>
        /// This group has this flag, a code string seeded by the constructor and a separate
        /// IsPointOfSalesFromNoteMaidVisible flag. It has no check value, so nothing here derives a
        /// boolean from an ESecurityCodeCheck.
        /// </summary>
        [DataMember]
        public bool IsPointOfSalesFromNoteMaidSecured
        {
            get { return _IsPointOfSalesFromNoteMaidSecured; }
            set
            {
                if (_IsPointOfSalesFromNoteMaidSecured != value)
                {
                    _IsPointOfSalesFromNoteMaidSecured = value;
                    NotifyPropertyChanged("IsPointOfSalesFromNoteMaidSecured");
                }
            }
        }

        [DataMember]
        public string PointOfSalesFromNoteMaidCode
        {
            get { return _PointOfSalesFromNoteMaidCode; }
            set
            {
                if (_PointOfSalesFromNoteMaidCode != value)
                {
                    _PointOfSalesFromNoteMaidCode = value;
                    NotifyPropertyChanged("PointOfSalesFromNoteMaidCode");
                }
            }
        }

        [DataMember]
        public bool IsPointOfSalesFromNoteMaidVisible
        {
            get { return _IsPointOfSalesFromNoteMaidVisible; }
            set
            {
                if (_IsPointOfSalesFromNoteMaidVisible != value)
                {
                    _IsPointOfSalesFromNoteMaidVisible = value;
                    NotifyPropertyChanged("IsPointOfSalesFromNoteMaidVisible");
                }
            }
        }

        [DataMember]
        public bool IsAutoTransfert
        {
            get { return _IsAutoTransfert; }
            set
            {
                if (_IsAutoTransfert != value)
                {
                    _IsAutoTransfert = value;
                    NotifyPropertyChanged("IsAutoTransfert");
                }
            }
        }

        /// <summary>
        /// Persisted like the other flags; the constructor's explicit false matches the field
        /// default.
        /// </summary>
        [DataMember]
        public bool QuitPrimaryApp
        {
            get { return _QuitPrimaryApp; }
            set
            {
                if (_QuitPrimaryApp != value)
                {
                    _QuitPrimaryApp = value;
                    NotifyPropertyChanged("QuitPrimaryApp");
                }
            }
        }

        [DataMember]
        public bool IsAdminFunctionSecured
        {
            get { return _IsAdminFunctionSecured; }
            set
            {
                if (_IsAdminFunctionSecured != value)
                {
                    _IsAdminFunctionSecured = value;
                    NotifyPropertyChanged("IsAdminFunctionSecured");
                }
            }
        }

        [DataMember]
        public string AdminFunctionCode
        {
            get { return _AdminFunctionCode; }
            set
            {
                if (_AdminFunctionCode != value)
                {
                    _AdminFunctionCode = value;
                    NotifyPropertyChanged("AdminFunctionCode");
                }
            }
        }

        /// <summary>
        /// Defaults to ESecurityCodeCheck.AdminFunctionCode, so IsAdminFunctionCodeCheck starts
        /// true. AdminFunctionCode starts null because the constructor seeds AdminCode, not this
        /// one.
        /// </summary>
        private int _AdminFunctionCheck = (int)ESecurityCodeCheck.AdminFunctionCode;

        [DataMember]
        public int AdminFunctionCheck
        {
            get { return _AdminFunctionCheck; }
            set
            {
                if (_AdminFunctionCheck != value)
                {
                    _AdminFunctionCheck = value;
                    NotifyPropertyChanged("AdminFunctionCheck");
                    NotifyPropertyChanged("AdminFunctionCheckEnum");
                    NotifyPropertyChanged("IsAdminFunctionCodeCheck");
                }
            }
        }

        public ESecurityCodeCheck AdminFunctionCheckEnum
        {
            get { return (ESecurityCodeCheck)AdminFunctionCheck; }
            set { AdminFunctionCheck = (int)value; }
        }

        public bool IsAdminFunctionCodeCheck
        {
            get { return AdminFunctionCheckEnum == ESecurityCodeCheck.AdminFunctionCode; }
        }

        /// <summary>
        /// Returns the full JSON from Serialize. Anything that formats the object as text, such as
        /// string concatenation or interpolation, therefore gets every persisted flag, check number
        /// and code string.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

    }
}
