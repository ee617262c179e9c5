/*
 * Stores product page layout and page naming settings as JSON in the OpeConfig text of a shared
 * configuration state record. The manager lazily builds one ProductPageOptions object from that
 * JSON or from defaults, and Synchronize writes it back, so callers edit the cached object and
 * then call Synchronize. ProductPageOptions holds display flags, grid sizes and the names of one
 * standard and twenty alternate page sets, each name falling back to a numbered default while
 * unset. Its helper methods translate a page type to a short code, a display name or a colour
 * name, and translate a name back to a page type.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    public class ProductPageConfigurationStateManager : SystemConfigurationStateManager
    {
        /// <summary>
        /// Cached options instance. It is filled on the first read of the ProductPageOptions
        /// property and reused for the life of this manager.
        /// </summary>
        ProductPageOptions _ProductPageOptions;

        public ProductPageConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        public override void Synchronize()
        {
            // TechConfig is cleared on every save; this manager keeps its settings only in
            // OpeConfig.
            SystemConfigurationState.TechConfig = null;
            // The JSON comes from ProductPageOptions.ToString. Reading the property here creates
            // default options if none were loaded, and Synchronize then persists those defaults.
            SystemConfigurationState.OpeConfig = ProductPageOptions.ToString();
        }

        public ProductPageOptions ProductPageOptions
        {
            get
            {
                // Deserialization happens only while the cache is empty. If OpeConfig changes
                // after the first read, the cached object is returned and the new text is ignored.
                // Malformed JSON raises the Json.NET exception out of this getter.
                if (_ProductPageOptions == null) _ProductPageOptions = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? ProductPageOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                // Json.NET returns null for the JSON text "null". This second check guarantees a
                // non-null result in that case as well as for an empty OpeConfig.
                if (_ProductPageOptions == null) _ProductPageOptions = new ProductPageOptions();
                return _ProductPageOptions;
            }
        }

        public override string Info
        {
            get
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Json.NET honours DataContract, so a property is written to and read from the JSON only when
    /// it carries [DataMember]. A new setting without that attribute would be lost between
    /// Synchronize and the next load.
    /// </summary>
    [DataContract]
    public class ProductPageOptions : BaseObject
    {
        /// <summary>
        /// Display flags. ShowInternalCode starts false, while the constructor sets the other two
        /// to true.
        /// </summary>
        bool _ShowInternalCode;
        bool _ShowInactiveProduct;
        bool _IsExtendedPagesVisibles;
        /// <summary>
        /// Grid dimensions, all given non-zero defaults in the constructor. No setter checks
        /// ranges, so zero or negative values are stored as given.
        /// </summary>
        int _PagesRows;
        int _PageColumns;
        int _ProductPageColumns;
        int _ProductPageRows;
        int _ProductSetPageColumns;
        int _ProductSetPageRows;
        /// <summary>
        /// Page set names: one standard and twenty alternates. They stay null until first read or
        /// assigned, and each getter replaces null with its numbered default.
        /// </summary>
        string _StandardProductPagesName;
        string _Alternate1ProductPagesName;
        string _Alternate2ProductPagesName;
        string _Alternate3ProductPagesName;
        string _Alternate4ProductPagesName;
        string _Alternate5ProductPagesName;
        string _Alternate6ProductPagesName;
        string _Alternate7ProductPagesName;
        string _Alternate8ProductPagesName;
        string _Alternate9ProductPagesName;
        string _Alternate10ProductPagesName;
        string _Alternate11ProductPagesName;
        string _Alternate12ProductPagesName;
        string _Alternate13ProductPagesName;
        string _Alternate14ProductPagesName;
        string _Alternate15ProductPagesName;
        string _Alternate16ProductPagesName;
        string _Alternate17ProductPagesName;
        string _Alternate18ProductPagesName;
        string _Alternate19ProductPagesName;
        string _Alternate20ProductPagesName;
        /// <summary>
        /// Not set in the constructor, so it defaults to false and stays false when absent from the
        /// JSON.
        /// </summary>
        bool _DefaultSearchInAllValue;

        public static ProductPageOptions Deserialize(string dataInJson)
        {
            // Json.NET creates the object through the parameterless constructor and then copies
            // only the members present in the JSON. For example, a JSON text missing
            // ProductSetPageRows still ends up with 3 for it. Null or empty input returns a
            // default instance.
            if (!string.IsNullOrEmpty(dataInJson)) return JsonConvert.DeserializeObject<ProductPageOptions>(dataInJson); else return new ProductPageOptions();
        }

        public static string Serialize(ProductPageOptions data)
        {
            // Serialization goes through the property getters, so unset page names are written as
            // their defaults.
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// Defaults for a fresh instance: IsExtendedPagesVisibles and ShowInactiveProduct true,
        /// PagesRows 1, PageColumns 4, ProductPageColumns 5 by ProductPageRows 10, and
        /// ProductSetPageColumns 5 by ProductSetPageRows 3.
        /// </summary>
        public ProductPageOptions()
        {
            _IsExtendedPagesVisibles = true;
            _ShowInactiveProduct = true;
            _PageColumns = 4;
            _ProductPageColumns = 5;
            _ProductPageRows = 10;
            _PagesRows = 1;
            _ProductSetPageColumns = 5;
            _ProductSetPageRows = 3;
        }

        [DataMember]
        public bool ShowInternalCode
        {
            get
            {
                return _ShowInternalCode;
            }
            set
            {
                // Each setter calls NotifyPropertyChanged with the property name only when the
                // value actually changes. Assigning the same value is a no-op, so there is one
                // call per real change.
                if (_ShowInternalCode != value)
                {
                    _ShowInternalCode = value;
                    NotifyPropertyChanged("ShowInternalCode");
                }
            }
        }

        [DataMember]
        public bool ShowInactiveProduct
        {
            get
            {
                return _ShowInactiveProduct;
            }
            set
            {
                if (_ShowInactiveProduct != value)
                {
                    _ShowInactiveProduct = value;
                    NotifyPropertyChanged("ShowInactiveProduct");
                }
            }
        }

        /// <summary>
        /// Starts true from the constructor and stays true after loading JSON that omits it.
        /// </summary>
        [DataMember]
        public bool IsExtendedPagesVisibles
        {
            get
            {
                return _IsExtendedPagesVisibles;
            }
            set
            {
                if (_IsExtendedPagesVisibles != value)
                {
                    _IsExtendedPagesVisibles = value;
                    NotifyPropertyChanged("IsExtendedPagesVisibles");
                }
            }
        }

        [DataMember]
        public int PagesRows
        {
            get
            {
                return _PagesRows;
            }
            set
            {
                if (_PagesRows != value)
                {
                    _PagesRows = value;
                    NotifyPropertyChanged("PagesRows");
                }
            }
        }

        /// <summary>
        /// PageColumns defaults to 4 and PagesRows to 1. Neither setter checks the other, and
        /// nothing here ties them to the 21 page sets.
        /// </summary>
        [DataMember]
        public int PageColumns
        {
            get
            {
                return _PageColumns;
            }
            set
            {
                if (_PageColumns != value)
                {
                    _PageColumns = value;
                    NotifyPropertyChanged("PageColumns");
                }
            }
        }

        [DataMember]
        public int ProductPageColumns
        {
            get
            {
                return _ProductPageColumns;
            }
            set
            {
                // ProductPageColumns and ProductPageRows default to 5 and 10.
                // ProductSetPageColumns and ProductSetPageRows, below, use 5 and 3.
                if (_ProductPageColumns != value)
                {
                    _ProductPageColumns = value;
                    NotifyPropertyChanged("ProductPageColumns");
                }
            }
        }

        [DataMember]
        public int ProductPageRows
        {
            get
            {
                return _ProductPageRows;
            }
            set
            {
                if (_ProductPageRows != value)
                {
                    _ProductPageRows = value;
                    NotifyPropertyChanged("ProductPageRows");
                }
            }
        }

        [DataMember]
        public int ProductSetPageColumns
        {
            get
            {
                return _ProductSetPageColumns;
            }
            set
            {
                if (_ProductSetPageColumns != value)
                {
                    _ProductSetPageColumns = value;
                    NotifyPropertyChanged("ProductSetPageColumns");
                }
            }
        }

        [DataMember]
        public int ProductSetPageRows
        {
            get
            {
                return _ProductSetPageRows;
            }
            set
            {
                if (_ProductSetPageRows != value)
                {
                    _ProductSetPageRows = value;
                    NotifyPropertyChanged("ProductSetPageRows");
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this getter writes to its field. Reading it fills the
        /// default, so serializing an instance that was never given a name still stores "CLAVIER 1"
        /// in the JSON.
        /// </summary>
        [DataMember]
        public string StandardProductPagesName
        {
            get
            {
                // Only null triggers the default; an empty string is kept and returned as is.
                if (_StandardProductPagesName == null) _StandardProductPagesName = "CLAVIER 1";
                return _StandardProductPagesName;
            }
            set
            {
                // Assigning null to a stored name raises a notification and clears the field. The
                // next read quietly restores "CLAVIER 1" without another notification, so null
                // effectively resets the name.
                if (_StandardProductPagesName != value)
                {
                    _StandardProductPagesName = value;
                    NotifyPropertyChanged("StandardProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate1ProductPagesName
        {
            get
            {
                // Alternate numbering is shifted by one against the default names and codes.
                // Alternate1 defaults to "CLAVIER 2" and maps to code "K2", while the standard set
                // uses number 1.
                if (_Alternate1ProductPagesName == null) _Alternate1ProductPagesName = "CLAVIER 2";
                return _Alternate1ProductPagesName;
            }
            set
            {
                // Same comparison rule as all name setters: value equality, so reassigning the
                // current text raises nothing.
                if (_Alternate1ProductPagesName != value)
                {
                    _Alternate1ProductPagesName = value;
                    NotifyPropertyChanged("Alternate1ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate2ProductPagesName
        {
            get
            {
                if (_Alternate2ProductPagesName == null) _Alternate2ProductPagesName = "CLAVIER 3";
                return _Alternate2ProductPagesName;
            }
            set
            {
                if (_Alternate2ProductPagesName != value)
                {
                    _Alternate2ProductPagesName = value;
                    NotifyPropertyChanged("Alternate2ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate3ProductPagesName
        {
            get
            {
                if (_Alternate3ProductPagesName == null) _Alternate3ProductPagesName = "CLAVIER 4";
                return _Alternate3ProductPagesName;
            }
            set
            {
                if (_Alternate3ProductPagesName != value)
                {
                    _Alternate3ProductPagesName = value;
                    NotifyPropertyChanged("Alternate3ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate4ProductPagesName
        {
            get
            {
                // Alternate4 is the last set with its own back colour, "DarkOrange"; every higher
                // alternate gets "White".
                if (_Alternate4ProductPagesName == null) _Alternate4ProductPagesName = "CLAVIER 5";
                return _Alternate4ProductPagesName;
            }
            set
            {
                if (_Alternate4ProductPagesName != value)
                {
                    _Alternate4ProductPagesName = value;
                    NotifyPropertyChanged("Alternate4ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate5ProductPagesName
        {
            get
            {
                if (_Alternate5ProductPagesName == null) _Alternate5ProductPagesName = "CLAVIER 6";
                return _Alternate5ProductPagesName;
            }
            set
            {
                if (_Alternate5ProductPagesName != value)
                {
                    _Alternate5ProductPagesName = value;
                    NotifyPropertyChanged("Alternate5ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate6ProductPagesName
        {
            get
            {
                if (_Alternate6ProductPagesName == null) _Alternate6ProductPagesName = "CLAVIER 7";
                return _Alternate6ProductPagesName;
            }
            set
            {
                if (_Alternate6ProductPagesName != value)
                {
                    _Alternate6ProductPagesName = value;
                    NotifyPropertyChanged("Alternate6ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate7ProductPagesName
        {
            get
            {
                if (_Alternate7ProductPagesName == null) _Alternate7ProductPagesName = "CLAVIER 8";
                return _Alternate7ProductPagesName;
            }
            set
            {
                if (_Alternate7ProductPagesName != value)
                {
                    _Alternate7ProductPagesName = value;
                    NotifyPropertyChanged("Alternate7ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate8ProductPagesName
        {
            get
            {
                if (_Alternate8ProductPagesName == null) _Alternate8ProductPagesName = "CLAVIER 9";
                return _Alternate8ProductPagesName;
            }
            set
            {
                if (_Alternate8ProductPagesName != value)
                {
                    _Alternate8ProductPagesName = value;
                    NotifyPropertyChanged("Alternate8ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate9ProductPagesName
        {
            get
            {
                // Worked example: Alternate9 defaults to "CLAVIER 10", has code "K10" and sits at
                // index 9 of GetProductPagesTypeNames.
                if (_Alternate9ProductPagesName == null) _Alternate9ProductPagesName = "CLAVIER 10";
                return _Alternate9ProductPagesName;
            }
            set
            {
                if (_Alternate9ProductPagesName != value)
                {
                    _Alternate9ProductPagesName = value;
                    NotifyPropertyChanged("Alternate9ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate10ProductPagesName
        {
            get
            {
                // From here on the default names have two-digit numbers, such as "CLAVIER 11".
                // Names are compared as whole strings, so "CLAVIER 1" never matches "CLAVIER 11".
                if (_Alternate10ProductPagesName == null) _Alternate10ProductPagesName = "CLAVIER 11";
                return _Alternate10ProductPagesName;
            }
            set
            {
                if (_Alternate10ProductPagesName != value)
                {
                    _Alternate10ProductPagesName = value;
                    NotifyPropertyChanged("Alternate10ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate11ProductPagesName
        {
            get
            {
                if (_Alternate11ProductPagesName == null) _Alternate11ProductPagesName = "CLAVIER 12";
                return _Alternate11ProductPagesName;
            }
            set
            {
                if (_Alternate11ProductPagesName != value)
                {
                    _Alternate11ProductPagesName = value;
                    NotifyPropertyChanged("Alternate11ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate12ProductPagesName
        {
            get
            {
                if (_Alternate12ProductPagesName == null) _Alternate12ProductPagesName = "CLAVIER 13";
                return _Alternate12ProductPagesName;
            }
            set
            {
                if (_Alternate12ProductPagesName != value)
                {
                    _Alternate12ProductPagesName = value;
                    NotifyPropertyChanged("Alternate12ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate13ProductPagesName
        {
            get
            {
                // Each alternate getter hard-codes its own default. Changing the naming scheme
                // therefore means editing all twenty getters and keeping GetProductPagesTypeCode
                // in step.
                if (_Alternate13ProductPagesName == null) _Alternate13ProductPagesName = "CLAVIER 14";
                return _Alternate13ProductPagesName;
            }
            set
            {
                if (_Alternate13ProductPagesName != value)
                {
                    _Alternate13ProductPagesName = value;
                    NotifyPropertyChanged("Alternate13ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate14ProductPagesName
        {
            get
            {
                if (_Alternate14ProductPagesName == null) _Alternate14ProductPagesName = "CLAVIER 15";
                return _Alternate14ProductPagesName;
            }
            set
            {
                if (_Alternate14ProductPagesName != value)
                {
                    _Alternate14ProductPagesName = value;
                    NotifyPropertyChanged("Alternate14ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate15ProductPagesName
        {
            get
            {
                if (_Alternate15ProductPagesName == null) _Alternate15ProductPagesName = "CLAVIER 16";
                return _Alternate15ProductPagesName;
            }
            set
            {
                if (_Alternate15ProductPagesName != value)
                {
                    _Alternate15ProductPagesName = value;
                    NotifyPropertyChanged("Alternate15ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate16ProductPagesName
        {
            get
            {
                if (_Alternate16ProductPagesName == null) _Alternate16ProductPagesName = "CLAVIER 17";
                return _Alternate16ProductPagesName;
            }
            set
            {
                if (_Alternate16ProductPagesName != value)
                {
                    _Alternate16ProductPagesName = value;
                    NotifyPropertyChanged("Alternate16ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate17ProductPagesName
        {
            get
            {
                if (_Alternate17ProductPagesName == null) _Alternate17ProductPagesName = "CLAVIER 18";
                return _Alternate17ProductPagesName;
            }
            set
            {
                if (_Alternate17ProductPagesName != value)
                {
                    _Alternate17ProductPagesName = value;
                    NotifyPropertyChanged("Alternate17ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate18ProductPagesName
        {
            get
            {
                if (_Alternate18ProductPagesName == null) _Alternate18ProductPagesName = "CLAVIER 19";
                return _Alternate18ProductPagesName;
            }
            set
            {
                if (_Alternate18ProductPagesName != value)
                {
                    _Alternate18ProductPagesName = value;
                    NotifyPropertyChanged("Alternate18ProductPagesName");
                }
            }
        }

        [DataMember]
        public string Alternate19ProductPagesName
        {
            get
            {
                // "CLAVIER 20" belongs to Alternate19, which also has code "K20". Alternate20 uses
                // "CLAVIER 21" and "K21".
                if (_Alternate19ProductPagesName == null) _Alternate19ProductPagesName = "CLAVIER 20";
                return _Alternate19ProductPagesName;
            }
            set
            {
                if (_Alternate19ProductPagesName != value)
                {
                    _Alternate19ProductPagesName = value;
                    NotifyPropertyChanged("Alternate19ProductPagesName");
                }
            }
        }
        /// <summary>
        /// Last alternate set: "CLAVIER 21", code "K21", index 20, the final element of the
        /// 21-entry name array.
        /// </summary>
        [DataMember]
        public string Alternate20ProductPagesName
        {
            get
            {
                if (_Alternate20ProductPagesName == null) _Alternate20ProductPagesName = "CLAVIER 21";
                return _Alternate20ProductPagesName;
            }
            set
            {
                if (_Alternate20ProductPagesName != value)
                {
                    _Alternate20ProductPagesName = value;
                    NotifyPropertyChanged("Alternate20ProductPagesName");
                }
            }
        }

        [DataMember]
        public bool DefaultSearchInAllValue
        {
            get
            {
                return _DefaultSearchInAllValue;
            }
            set
            {
                if (_DefaultSearchInAllValue != value)
                {
                    _DefaultSearchInAllValue = value;
                    NotifyPropertyChanged("DefaultSearchInAllValue");
                }
            }
        }


        /// <summary>
        /// Maps a page type to its short code through a fixed chain. Standard gives "K1" and
        /// AlternateN gives "K" followed by N+1, so Alternate5 gives "K6". The code does not depend
        /// on the configured names, so renaming a page set leaves its code unchanged. Any other
        /// enum value falls through to its enum name from ToString.
        /// </summary>
        public string GetProductPagesTypeCode(EProductPageType productPageType)
        {
            // Alternates are tested before Standard. The order does not affect the result, since
            // each value matches at most one branch.
            if (productPageType == EProductPageType.Alternate1) return "K2";
            else if (productPageType == EProductPageType.Alternate2) return "K3";
            else if (productPageType == EProductPageType.Alternate3) return "K4";
            else if (productPageType == EProductPageType.Alternate4) return "K5";
            else if (productPageType == EProductPageType.Alternate5) return "K6";
            else if (productPageType == EProductPageType.Alternate6) return "K7";
            else if (productPageType == EProductPageType.Alternate7) return "K8";
            else if (productPageType == EProductPageType.Alternate8) return "K9";
            else if (productPageType == EProductPageType.Alternate9) return "K10";
            else if (productPageType == EProductPageType.Alternate10) return "K11";
            else if (productPageType == EProductPageType.Alternate11) return "K12";
            else if (productPageType == EProductPageType.Alternate12) return "K13";
            else if (productPageType == EProductPageType.Alternate13) return "K14";
            else if (productPageType == EProductPageType.Alternate14) return "K15";
            else if (productPageType == EProductPageType.Alternate15) return "K16";
            else if (productPageType == EProductPageType.Alternate16) return "K17";
            else if (productPageType == EProductPageType.Alternate17) return "K18";
            else if (productPageType == EProductPageType.Alternate18) return "K19";
            else if (productPageType == EProductPageType.Alternate19) return "K20";
            else if (productPageType == EProductPageType.Alternate20) return "K21";
            else if (productPageType == EProductPageType.Standard) return "K1";
            else return productPageType.ToString();
        }

        /// <summary>
        /// Returns the current name of a page type by reading the matching property. Unset names
        /// come back as their "CLAVIER n" defaults and are stored in the field as a side effect.
        /// Enum values outside Standard and Alternate1 to Alternate20 return their enum name, as in
        /// GetProductPagesTypeCode.
        /// </summary>
        public string GetProductPagesTypeName(EProductPageType productPageType)
        {
            // This chain must list every page type handled by the setters and by
            // GetProductPagesTypeByName. A type missing here would report its enum name instead of
            // its configured name.
            if (productPageType == EProductPageType.Alternate1) return Alternate1ProductPagesName; 
            else if (productPageType == EProductPageType.Alternate2) return Alternate2ProductPagesName;
            else if (productPageType == EProductPageType.Alternate3) return Alternate3ProductPagesName;
            else if (productPageType == EProductPageType.Alternate4) return Alternate4ProductPagesName;
            else if (productPageType == EProductPageType.Alternate5) return Alternate5ProductPagesName;
            else if (productPageType == EProductPageType.Alternate6) return Alternate6ProductPagesName;
            else if (productPageType == EProductPageType.Alternate7) return Alternate7ProductPagesName;
            else if (productPageType == EProductPageType.Alternate8) return Alternate8ProductPagesName;
            else if (productPageType == EProductPageType.Alternate9) return Alternate9ProductPagesName;
            else if (productPageType == EProductPageType.Alternate10) return Alternate10ProductPagesName;
            else if (productPageType == EProductPageType.Alternate11) return Alternate11ProductPagesName;
            else if (productPageType == EProductPageType.Alternate12) return Alternate12ProductPagesName;
            else if (productPageType == EProductPageType.Alternate13) return Alternate13ProductPagesName;
            else if (productPageType == EProductPageType.Alternate14) return Alternate14ProductPagesName;
            else if (productPageType == EProductPageType.Alternate15) return Alternate15ProductPagesName;
            else if (productPageType == EProductPageType.Alternate16) return Alternate16ProductPagesName;
            else if (productPageType == EProductPageType.Alternate17) return Alternate17ProductPagesName;
            else if (productPageType == EProductPageType.Alternate18) return Alternate18ProductPagesName;
            else if (productPageType == EProductPageType.Alternate19) return Alternate19ProductPagesName;
            else if (productPageType == EProductPageType.Alternate20) return Alternate20ProductPagesName;
            else if (productPageType == EProductPageType.Standard) return StandardProductPagesName;
            else return productPageType.ToString();
        }

        /// <summary>
        /// Only Standard and Alternate1 to Alternate4 have distinct colours. Alternate5 to
        /// Alternate20 and any other value share "White". The result is a colour name string, and
        /// the configured page names play no part.
        /// </summary>
        public string GetProductPagesTypeBackColor(EProductPageType productPageType)
        {
            if (productPageType == EProductPageType.Alternate1) return "Yellow";
            else if (productPageType == EProductPageType.Alternate2) return "Gold";
            else if (productPageType == EProductPageType.Alternate3) return "Orange";
            else if (productPageType == EProductPageType.Alternate4) return "DarkOrange";
            else if (productPageType == EProductPageType.Standard) return "Silver";
            else return "White";
        }

        /// <summary>
        /// Reverse of GetProductPagesTypeName. It compares the given name with each current page
        /// name, Standard first and then Alternate1 to Alternate20, and returns the first match, or
        /// null when none matches. The comparison is exact and case-sensitive, so "clavier 1" finds
        /// nothing.
        /// </summary>
        public EProductPageType? GetProductPagesTypeByName(string name)
        {
            // Reading each property fills in defaults, so an untouched instance matches "CLAVIER
            // 3" to Alternate2. If two sets share a name, the earlier one in this order wins: with
            // Alternate1 renamed to "CLAVIER 3" and Alternate2 left at its default, "CLAVIER 3"
            // resolves to Alternate1. A null name never matches, because the getters never return
            // null.
            if (StandardProductPagesName == name) return EProductPageType.Standard;
            else if (Alternate1ProductPagesName == name) return EProductPageType.Alternate1;
            else if (Alternate2ProductPagesName == name) return EProductPageType.Alternate2;
            else if (Alternate3ProductPagesName == name) return EProductPageType.Alternate3;
            else if (Alternate4ProductPagesName == name) return EProductPageType.Alternate4;
            else if (Alternate5ProductPagesName == name) return EProductPageType.Alternate5;
            else if (Alternate6ProductPagesName == name) return EProductPageType.Alternate6;
            else if (Alternate7ProductPagesName == name) return EProductPageType.Alternate7;
            else if (Alternate8ProductPagesName == name) return EProductPageType.Alternate8;
            else if (Alternate9ProductPagesName == name) return EProductPageType.Alternate9;
            else if (Alternate10ProductPagesName == name) return EProductPageType.Alternate10;
            else if (Alternate11ProductPagesName == name) return EProductPageType.Alternate11;
            else if (Alternate12ProductPagesName == name) return EProductPageType.Alternate12;
            else if (Alternate13ProductPagesName == name) return EProductPageType.Alternate13;
            else if (Alternate14ProductPagesName == name) return EProductPageType.Alternate14;
            else if (Alternate15ProductPagesName == name) return EProductPageType.Alternate15;
            else if (Alternate16ProductPagesName == name) return EProductPageType.Alternate16;
            else if (Alternate17ProductPagesName == name) return EProductPageType.Alternate17;
            else if (Alternate18ProductPagesName == name) return EProductPageType.Alternate18;
            else if (Alternate19ProductPagesName == name) return EProductPageType.Alternate19;
            else if (Alternate20ProductPagesName == name) return EProductPageType.Alternate20;
            else return new EProductPageType?();
        }

        /// <summary>
        /// Writes a name to the property matching the page type. Values outside Standard and
        /// Alternate1 to Alternate20 are ignored without error. The name is not checked against the
        /// other sets, so duplicates can be created, and GetProductPagesTypeByName then returns
        /// only the first of them.
        /// </summary>
        public void SetProductPagesTypeName(string name, EProductPageType productPagesType)
        {
            // Passing null clears the name, and the next read restores the numbered default, so
            // Alternate3 goes back to "CLAVIER 4".
            if (productPagesType == EProductPageType.Alternate1) Alternate1ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate2) Alternate2ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate3) Alternate3ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate4) Alternate4ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate5) Alternate5ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate6) Alternate6ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate7) Alternate7ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate8) Alternate8ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate9) Alternate9ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate10) Alternate10ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate11) Alternate11ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate12) Alternate12ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate13) Alternate13ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate14) Alternate14ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate15) Alternate15ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate16) Alternate16ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate17) Alternate17ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate18) Alternate18ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate19) Alternate19ProductPagesName = name;
            else if (productPagesType == EProductPageType.Alternate20) Alternate20ProductPagesName = name;
            else if (productPagesType == EProductPageType.Standard) StandardProductPagesName = name;
        }

        /// <summary>
        /// Builds the 21 current names in a fixed order: Standard at index 0 and AlternateN at
        /// index N, so index i pairs with code "K" followed by i+1. Calling it fills every unset
        /// name with its default.
        /// </summary>
        public string[] GetProductPagesTypeNames()
        {
            // Each element goes through GetProductPagesTypeName, so a renamed set appears with its
            // new name and an empty-string name appears as an empty element.
            return new string[] { GetProductPagesTypeName(EProductPageType.Standard), GetProductPagesTypeName(EProductPageType.Alternate1), GetProductPagesTypeName(EProductPageType.Alternate2), GetProductPagesTypeName(EProductPageType.Alternate3), GetProductPagesTypeName(EProductPageType.Alternate4), GetProductPagesTypeName(EProductPageType.Alternate5), GetProductPagesTypeName(EProductPageType.Alternate6), GetProductPagesTypeName(EProductPageType.Alternate7), GetProductPagesTypeName(EProductPageType.Alternate8), GetProductPagesTypeName(EProductPageType.Alternate9), GetProductPagesTypeName(EProductPageType.Alternate10), GetProductPagesTypeName(EProductPageType.Alternate11), GetProductPagesTypeName(EProductPageType.Alternate12), GetProductPagesTypeName(EProductPageType.Alternate13), GetProductPagesTypeName(EProductPageType.Alternate14), GetProductPagesTypeName(EProductPageType.Alternate15), GetProductPagesTypeName(EProductPageType.Alternate16), GetProductPagesTypeName(EProductPageType.Alternate17), GetProductPagesTypeName(EProductPageType.Alternate18), GetProductPagesTypeName(EProductPageType.Alternate19), GetProductPagesTypeName(EProductPageType.Alternate20) };
        }


        /// <summary>
        /// ProductPageConfigurationStateManager.Synchronize stores this text in OpeConfig, and
        /// Deserialize reads it back.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
