/*
 * Holds the filters a report query runs with, and converts them to and from JSON through Json.NET.
 * Each setter stores a new value and raises the inherited NotifyPropertyChanged only when the
 * value differs, so bound views are not refreshed for nothing. Most multi-valued filters are
 * arrays whose getters return an empty array instead of null. Several also have a singular
 * companion that reads and writes the first element, and their setters notify both names. Only
 * DataMember properties are serialized.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ReportItemFilters : BaseObject
    {
        /// <summary>
        /// Returns null for a null or empty string instead of handing it to Json.NET; any other
        /// text is parsed, so malformed JSON surfaces as Json.NET's exception. Because the class
        /// carries DataContract, Json.NET reads only DataMember properties, so UserLogin, Count,
        /// IsEnabled or BeginHour keep their defaults after a round trip.
        /// </summary>
        public static ReportItemFilters Deserialize(string filtersInJson)
        {
            if (string.IsNullOrEmpty(filtersInJson) == false)
                return JsonConvert.DeserializeObject<ReportItemFilters>(filtersInJson);
            else
                return null;
        }

        /// <summary>
        /// Writes only the DataMember properties; singular helpers such as UserLogin are not
        /// written, but their values survive because they live in the serialized arrays. A null
        /// argument yields the JSON text null.
        /// </summary>
        public static string Serialize(ReportItemFilters filters)
        {
            return JsonConvert.SerializeObject(filters);
        }

        /// <summary>
        /// Nullable, so three distinct states can be stored: true, false, or null when no value was
        /// set.
        /// </summary>
        [DataMember]
        public bool? OffSales
        {
            get
            {
                return this._OffSales;
            }
            set
            {
                // Nullable comparison treats null and false as different, so going from null to
                // false stores the value and raises the notification.
                if (this._OffSales != value)
                {
                    this._OffSales = value;
                    this.NotifyPropertyChanged("OffSales");
                }
            }
        }
        private bool? _OffSales;

        /// <summary>
        /// An unset date stays at DateTime.MinValue, the struct default; no ordering between
        /// BeginDate and EndDate is enforced here.
        /// </summary>
        [DataMember]
        public DateTime BeginDate
        {
            get
            {
                return this._BeginDate;
            }
            set
            {
                if (this._BeginDate != value)
                {
                    this._BeginDate = value;
                    this.NotifyPropertyChanged("BeginDate");
                }
            }
        }
        private DateTime _BeginDate;

        /// <summary>
        /// Same change-checked pattern as BeginDate; equality is DateTime equality, which compares
        /// ticks only, so two values differing only in Kind count as equal and raise nothing.
        /// </summary>
        [DataMember]
        public DateTime EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if (this._EndDate != value)
                {
                    this._EndDate = value;
                    this.NotifyPropertyChanged("EndDate");
                }
            }
        }
        private DateTime _EndDate;

        /// <summary>
        /// Plain change-checked flag; false by default.
        /// </summary>
        [DataMember]
        public bool IsUserSalesReport
        {
            get
            {
                return _IsUserSalesReport;
            }
            set
            {
                if (_IsUserSalesReport != value)
                {
                    _IsUserSalesReport = value;
                    NotifyPropertyChanged("IsUserSalesReport");
                }
            }
        }
        private bool _IsUserSalesReport;

        /// <summary>
        /// Multi-valued login filter. Its setter stores either null or an array whose first element
        /// is non-blank.
        /// </summary>
        [DataMember]
        public string[] UserLogins
        {
            get
            {
                // A stored null is replaced by a fresh empty array that is kept, so callers can
                // enumerate without a null check and get the same empty instance until the setter
                // runs again.
                if (this._UserLogins == null)
                    _UserLogins = new string[0];
                return this._UserLogins;
            }
            set
            {
                // Arrays are compared by reference: a new array with the same contents counts as a
                // change and notifies, while editing the current array in place notifies nothing.
                if (this._UserLogins != value)
                {
                    // Only the first element is inspected: { "", "a" } is dropped entirely and the
                    // getter then returns an empty array, whereas { "a", "" } is kept as given.
                    // Null and empty input collapse to null the same way.
                    if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                        this._UserLogins = null;
                    else
                        this._UserLogins = value;
                    // UserLogin is also announced because it has no backing field and is derived
                    // from this array, so a change here changes it too.
                    this.NotifyPropertyChanged("UserLogins");
                    this.NotifyPropertyChanged("UserLogin");
                }
            }
        }
        private string[] _UserLogins;

        /// <summary>
        /// Single-value view of UserLogins: the first element, or null when the array is empty. Not
        /// a DataMember, so it is never serialized itself.
        /// </summary>
        public string UserLogin
        {
            get
            {
                if (this.UserLogins != null && this.UserLogins.Length > 0)
                    return this.UserLogins[0];
                return null;
            }
            set
            {
                // A null or empty value goes through UserLogins as an empty array, which that
                // setter turns into null; anything else becomes a one-element array. A whitespace
                // value such as " " passes this check but is then dropped by the UserLogins
                // setter, so reading UserLogin back gives null.
                if (string.IsNullOrEmpty(value))
                    this.UserLogins = new string[0];
                else
                    this.UserLogins = new string[] { value };
            }
        }



        /// <summary>
        /// Keeps the same rules as UserLogins: null, empty or a blank first element is stored as
        /// null, the getter substitutes an empty array, and both ClosedUserLogins and
        /// ClosedUserLogin are notified.
        /// </summary>
        [DataMember]
        public string[] ClosedUserLogins
        {
            get
            {
                if (this._ClosedUserLogins == null)
                    _ClosedUserLogins = new string[0];
                return this._ClosedUserLogins;
            }
            set
            {
                if (this._ClosedUserLogins != value)
                {
                    if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                        this._ClosedUserLogins = null;
                    else
                        this._ClosedUserLogins = value;
                    this.NotifyPropertyChanged("ClosedUserLogins");
                    this.NotifyPropertyChanged("ClosedUserLogin");
                }
            }
        }
        private string[] _ClosedUserLogins;

        /// <summary>
        /// Mirrors UserLogin over ClosedUserLogins, including the whitespace value reading back as
        /// null.
        /// </summary>
        public string ClosedUserLogin
        {
            get
            {
                if (this.ClosedUserLogins != null && this.ClosedUserLogins.Length > 0)
                    return this.ClosedUserLogins[0];
                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.ClosedUserLogins = new string[0];
                else
                    this.ClosedUserLogins = new string[] { value };
            }
        }


        /// <summary>
        /// Machine-name filter with the same normalizing setter and dual notification as the login
        /// arrays.
        /// </summary>
        [DataMember]
        public string[] PosMachineNames
        {
            get
            {
                if (this._PosMachineNames == null)
                    _PosMachineNames = new string[0];
                return this._PosMachineNames;
            }
            set
            {
                if (this._PosMachineNames != value)
                {
                    if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                        this._PosMachineNames = null;
                    else
                        this._PosMachineNames = value;
                    this.NotifyPropertyChanged("PosMachineNames");
                    this.NotifyPropertyChanged("PosMachineName");
                }
            }
        }
        private string[] _PosMachineNames;


        /// <summary>
        /// First-element view of PosMachineNames; an empty string clears the filter.
        /// </summary>
        public string PosMachineName
        {
            get
            {
                if (this.PosMachineNames != null && this.PosMachineNames.Length > 0)
                    return this.PosMachineNames[0];
                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.PosMachineNames = new string[0];
                else
                    this.PosMachineNames = new string[] { value };
            }
        }

        /// <summary>
        /// Same normalizing pattern; notifies CreatePosMachineNames and CreatePosMachineName
        /// together.
        /// </summary>
        [DataMember]
        public string[] CreatePosMachineNames
        {
            get
            {
                if (this._CreatePosMachineNames == null)
                    _CreatePosMachineNames = new string[0];
                return this._CreatePosMachineNames;
            }
            set
            {
                if (this._CreatePosMachineNames != value)
                {
                    if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                        this._CreatePosMachineNames = null;
                    else
                        this._CreatePosMachineNames = value;
                    this.NotifyPropertyChanged("CreatePosMachineNames");
                    this.NotifyPropertyChanged("CreatePosMachineName");
                }
            }
        }
        private string[] _CreatePosMachineNames;


        public string CreatePosMachineName
        {
            get
            {
                if (this.CreatePosMachineNames != null && this.CreatePosMachineNames.Length > 0)
                    return this.CreatePosMachineNames[0];
                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.CreatePosMachineNames = new string[0];
                else
                    this.CreatePosMachineNames = new string[] { value };
            }
        }


        /// <summary>
        /// Same normalizing pattern; notifies ClosedPosMachineNames and ClosedPosMachineName
        /// together.
        /// </summary>
        [DataMember]
        public string[] ClosedPosMachineNames
        {
            get
            {
                if (this._ClosedPosMachineNames == null)
                    _ClosedPosMachineNames = new string[0];
                return this._ClosedPosMachineNames;
            }
            set
            {
                if (this._ClosedPosMachineNames != value)
                {
                    if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                        this._ClosedPosMachineNames = null;
                    else
                        this._ClosedPosMachineNames = value;
                    this.NotifyPropertyChanged("ClosedPosMachineNames");
                    this.NotifyPropertyChanged("ClosedPosMachineName");
                }
            }
        }
        private string[] _ClosedPosMachineNames;


        public string ClosedPosMachineName
        {
            get
            {
                if (this.ClosedPosMachineNames != null && this.ClosedPosMachineNames.Length > 0)
                    return this.ClosedPosMachineNames[0];
                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.ClosedPosMachineNames = new string[0];
                else
                    this.ClosedPosMachineNames = new string[] { value };
            }
        }



        /// <summary>
        /// Unlike the login and machine-name arrays, this setter stores the value exactly as given,
        /// with no blank-first-element check, and notifies only SalesTypes, not SalesType. An
        /// assigned null is stored and the getter then swaps in an empty array.
        /// </summary>
        [DataMember]
        public string[] SalesTypes
        {
            get
            {
                if (this._SalesTypes == null)
                    _SalesTypes = new string[0];
                return this._SalesTypes;
            }
            set
            {
                if (this._SalesTypes != value)
                {
                    this._SalesTypes = value;
                    this.NotifyPropertyChanged("SalesTypes");
                }
            }
        }
        private string[] _SalesTypes;

        /// <summary>
        /// Setting an empty string stores an empty array directly, since SalesTypes does not
        /// convert it to null, and reading back gives null because there is no element. Setting " "
        /// stores { " " } and reads back as " ".
        /// </summary>
        public string SalesType
        {
            get
            {
                if (this.SalesTypes != null && this.SalesTypes.Length > 0)
                    return this.SalesTypes[0];
                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.SalesTypes = new string[0];
                else
                    this.SalesTypes = new string[] { value };
            }
        }

        /// <summary>
        /// Normalizes like UserLogins and notifies PaymentTypes and PaymentType together.
        /// </summary>
        [DataMember]
        public string[] PaymentTypes
        {
            get
            {
                if (this._PaymentTypes == null)
                    _PaymentTypes = new string[0];
                return this._PaymentTypes;
            }
            set
            {
                if (this._PaymentTypes != value)
                {
                    if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                        this._PaymentTypes = null;
                    else
                        this._PaymentTypes = value;
                    this.NotifyPropertyChanged("PaymentTypes");
                    this.NotifyPropertyChanged("PaymentType");
                }
            }
        }
        private string[] _PaymentTypes;

        public string PaymentType
        {
            get
            {
                if (this.PaymentTypes != null && this.PaymentTypes.Length > 0)
                    return this.PaymentTypes[0];
                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.PaymentTypes = new string[0];
                else
                    this.PaymentTypes = new string[] { value };
            }
        }

        /// <summary>
        /// Brands and the Guid and string arrays that follow use the plain pattern: stored as
        /// given, compared by reference, one notification, and an empty array returned in place of
        /// null. None has a singular companion.
        /// </summary>
        [DataMember]
        public string[] Brands
        {
            get
            {
                if (this._Brands == null)
                    _Brands = new string[0];
                return this._Brands;
            }
            set
            {
                if (this._Brands != value)
                {
                    this._Brands = value;
                    this.NotifyPropertyChanged("Brands");
                }
            }
        }
        private string[] _Brands;
        /// <summary>
        /// Holds Guid identifiers; an unset filter reads as a zero-length Guid array.
        /// </summary>
        [DataMember]
        public Guid[] ProductSubCategories
        {
            get
            {
                if (this._ProductSubCategories == null)
                    _ProductSubCategories = new Guid[0];
                return this._ProductSubCategories;
            }
            set
            {
                if (this._ProductSubCategories != value)
                {
                    this._ProductSubCategories = value;
                    this.NotifyPropertyChanged("ProductSubCategories");
                }
            }
        }
        private Guid[] _ProductSubCategories;

        [DataMember]
        public Guid[] ProductCategories
        {
            get
            {
                if (this._ProductCategories == null)
                    _ProductCategories = new Guid[0];
                return this._ProductCategories;
            }
            set
            {
                if (this._ProductCategories != value)
                {
                    this._ProductCategories = value;
                    this.NotifyPropertyChanged("ProductCategories");
                }
            }
        }
        private Guid[] _ProductCategories;

        [DataMember]
        public Guid[] Products
        {
            get
            {
                if (this._Products == null)
                    _Products = new Guid[0];
                return this._Products;
            }
            set
            {
                if (this._Products != value)
                {
                    this._Products = value;
                    this.NotifyPropertyChanged("Products");
                }
            }
        }
        private Guid[] _Products;

        [DataMember]
        public Guid[] ProductConfigurations
        {
            get
            {
                if (this._ProductConfigurations == null)
                    _ProductConfigurations = new Guid[0];
                return this._ProductConfigurations;
            }
            set
            {
                if (this._ProductConfigurations != value)
                {
                    this._ProductConfigurations = value;
                    this.NotifyPropertyChanged("ProductConfigurations");
                }
            }
        }
        private Guid[] _ProductConfigurations;

        /// <summary>
        /// Plain array pattern, matched by name strings rather than identifiers.
        /// </summary>
        [DataMember]
        public string[] SalesLocationItemNames
        {
            get
            {
                if (this._SalesLocationItemNames == null)
                    _SalesLocationItemNames = new string[0];
                return this._SalesLocationItemNames;
            }
            set
            {
                if (this._SalesLocationItemNames != value)
                {
                    this._SalesLocationItemNames = value;
                    this.NotifyPropertyChanged("SalesLocationItemNames");
                }
            }
        }
        private string[] _SalesLocationItemNames;



        /// <summary>
        /// Plain array pattern; values are kept as strings.
        /// </summary>
        [DataMember]
        public string[] ReportNumbers
        {
            get
            {
                if (this._ReportNumbers == null)
                    _ReportNumbers = new string[0];
                return this._ReportNumbers;
            }
            set
            {
                if (this._ReportNumbers != value)
                {
                    this._ReportNumbers = value;
                    this.NotifyPropertyChanged("ReportNumbers");
                }
            }
        }
        private string[] _ReportNumbers;


        [DataMember]
        public string[] CashDrawerCodes
        {
            get
            {
                if (this._CashDrawerCodes == null)
                    _CashDrawerCodes = new string[0];
                return this._CashDrawerCodes;
            }
            set
            {
                if (this._CashDrawerCodes != value)
                {
                    this._CashDrawerCodes = value;
                    this.NotifyPropertyChanged("CashDrawerCodes");
                }
            }
        }
        private string[] _CashDrawerCodes;

        [DataMember]
        public Guid[] SalesOrderIds
        {
            get
            {
                if (this._SalesOrderIds == null)
                    _SalesOrderIds = new Guid[0];
                return this._SalesOrderIds;
            }
            set
            {
                if (this._SalesOrderIds != value)
                {
                    this._SalesOrderIds = value;
                    this.NotifyPropertyChanged("SalesOrderIds");
                }
            }
        }
        private Guid[] _SalesOrderIds;

        /// <summary>
        /// From here the single-string filters have no lazy default and no normalization: null, ""
        /// and " " are three distinct values, each stored and notified when it changes. String
        /// comparison is by value, so assigning an equal string raises nothing.
        /// </summary>
        [DataMember]
        public string ReceiptNumber
        {
            get
            {
                return _ReceiptNumber;
            }
            set
            {
                if (_ReceiptNumber != value)
                {
                    _ReceiptNumber = value;
                    NotifyPropertyChanged("ReceiptNumber");
                }
            }
        }
        private string _ReceiptNumber;

        /// <summary>
        /// Free-form string; which values are meaningful is not constrained here.
        /// </summary>
        [DataMember]
        public string OrderBy
        {
            get
            {
                return _OrderBy;
            }
            set
            {
                if (_OrderBy != value)
                {
                    _OrderBy = value;
                    NotifyPropertyChanged("OrderBy");
                }
            }
        }
        private string _OrderBy;

        /// <summary>
        /// Single login string, unlike the array-backed login filters above; null until set.
        /// </summary>
        [DataMember]
        public string CustomerLogin
        {
            get
            {
                return _CustomerLogin;
            }
            set
            {
                if (_CustomerLogin != value)
                {
                    _CustomerLogin = value;
                    NotifyPropertyChanged("CustomerLogin");
                }
            }
        }
        private string _CustomerLogin;

        [DataMember]
        public string CreateUserLogin
        {
            get
            {
                return _CreateUserLogin;
            }
            set
            {
                if (_CreateUserLogin != value)
                {
                    _CreateUserLogin = value;
                    NotifyPropertyChanged("CreateUserLogin");
                }
            }
        }
        private string _CreateUserLogin;

        [DataMember]
        public string OrderUserLogin
        {
            get
            {
                return _OrderUserLogin;
            }
            set
            {
                if (_OrderUserLogin != value)
                {
                    _OrderUserLogin = value;
                    NotifyPropertyChanged("OrderUserLogin");

                }
            }
        }
        private string _OrderUserLogin;

        /// <summary>
        /// Normalizes like UserLogins and notifies ProductCategoryNames and ProductCategoryName
        /// together.
        /// </summary>
        [DataMember]
        public string[] ProductCategoryNames
        {
            get
            {
                if (this._ProductCategoryNames == null)
                    _ProductCategoryNames = new string[0];
                return this._ProductCategoryNames;
            }
            set
            {
                if (this._ProductCategoryNames != value)
                {
                    if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                        this._ProductCategoryNames = null;
                    else
                        this._ProductCategoryNames = value;
                    this.NotifyPropertyChanged("ProductCategoryNames");
                    this.NotifyPropertyChanged("ProductCategoryName");
                }
            }
        }
        private string[] _ProductCategoryNames;


        /// <summary>
        /// First-element view of ProductCategoryNames; a whitespace value reads back as null after
        /// normalization.
        /// </summary>
        public string ProductCategoryName
        {
            get
            {
                if (this.ProductCategoryNames != null && this.ProductCategoryNames.Length > 0)
                    return this.ProductCategoryNames[0];
                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.ProductCategoryNames = new string[0];
                else
                    this.ProductCategoryNames = new string[] { value };
            }
        }

        /// <summary>
        /// BackColor and Name are plain auto-properties: not DataMembers, so neither is serialized,
        /// and setting them raises no notification.
        /// </summary>
        public string BackColor
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Raises Count notifications but is not a DataMember, so its value is not carried through
        /// Serialize or Deserialize.
        /// </summary>
        public int Count
        {
            get
            {
                return this._Count;
            }
            set
            {
                if (this._Count != value)
                {
                    this._Count = value;
                    this.NotifyPropertyChanged("Count");
                }
            }
        }
        private int _Count;

        /// <summary>
        /// Starts as true for every new instance; since it is not a DataMember, an instance built
        /// by Json.NET also gets true from this initializer rather than a transmitted value.
        /// </summary>
        private bool _IsEnabled = true;
        public bool IsEnabled
        {
            get
            {
                return this._IsEnabled;
            }
            set
            {
                if (this._IsEnabled != value)
                {
                    this._IsEnabled = value;
                    this.NotifyPropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// Nullable hour bounds that stay null until set; any int is accepted, as no range is
        /// checked. Like IsEnabled, they are not DataMembers.
        /// </summary>
        public int? BeginHour
        {
            get
            {
                return this._BeginHour;
            }
            set
            {
                if (this._BeginHour != value)
                {
                    this._BeginHour = value;
                    this.NotifyPropertyChanged("BeginHour");
                }
            }
        }
        private int? _BeginHour = null;

        public int? EndHour
        {
            get
            {
                return this._EndHour;
            }
            set
            {
                if (this._EndHour != value)
                {
                    this._EndHour = value;
                    this.NotifyPropertyChanged("EndHour");
                }
            }
        }
        private int? _EndHour = null;
    }
}
