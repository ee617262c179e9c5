/*
 * Keeps, for several line types, an operator-chosen list of display columns and turns a line's
 * property into display text for a named column. Each class uses reflection once, in its static
 * constructor, to map every DisplayAttribute name of its line type to the property carrying it. It
 * then uses that map to read a value, format it by runtime type and report the column's data type.
 * The chosen columns are stored in SystemConfigurationState.OpeConfig as one ';'-joined string.
 * They are parsed lazily into the Columns list, and Synchronize writes them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Columns for CashInCashControlLine; dates are shown without a time part.
    /// </summary>
    public class CashInCashControlLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        /// <summary>
        /// Shared by all instances; keyed by DisplayAttribute.Name, so a column's identity is its
        /// display name, not the property name.
        /// </summary>
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        /// <summary>
        /// Runs once per type before first use. A property is kept only if it declares exactly one
        /// DisplayAttribute directly (inherited attributes are ignored). Dictionary.Add throws on
        /// two properties with the same display name or on a null Name, which surfaces as a
        /// TypeInitializationException on first use of the class.
        /// </summary>
        static CashInCashControlLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(CashInCashControlLine).GetProperties();
            foreach (var p in propertyInfos)
            {
                object[] attributes = p.GetCustomAttributes(typeof(DisplayAttribute), false);
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, p);
            }
        }
        /// <summary>
        /// Returns a fresh array of every known column name, so callers can modify it without
        /// touching the shared map.
        /// </summary>
        public static string[] GetAllColumns()
        {
            return S_Dictionnary.Keys.ToArray();
        }

        public CashInCashControlLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }


        /// <summary>
        /// Returns null both for a null line and for a column name absent from the map. A property
        /// that reads as null yields an empty string. A Nullable&lt;T&gt; with a value boxes to its
        /// underlying type, so a DateTime? still takes the date branch.
        /// </summary>
        public string GetValue(CashInCashControlLine line, string column)
        {
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            // Custom numeric formats: "0.00##" keeps at least two and at most four decimals, so 3m
            // gives "3.00" and 12.34567m gives "12.3457". "0.###" drops trailing zeros, so 2.5
            // gives "2.5" and 1.23456 gives "1.235".
            string floatString = "0.00##";
            string doubleString = "0.###";
            // In a custom date format '/' is replaced by the date separator of the culture passed
            // to ToString, not kept literally.
            string dateTimeString = "dd/MM/yyyy";
            if (line == null)
                return null;
            if (!S_Dictionnary.ContainsKey(column))
                return null;
            PropertyInfo propertyInfo = S_Dictionnary[column];
            object v = propertyInfo.GetValue(line, null);
            if (v is DateTime)
            {
                // Only the date branch receives cultureInfo; the decimal and double branches below
                // format with the current thread culture, so their decimal separator follows that
                // culture.
                return ((DateTime)v).ToString(dateTimeString, cultureInfo);
            }
            else if (v is decimal)
            {
                return ((decimal)v).ToString(floatString);
            }
            else if (v is double)
            {
                return ((double)v).ToString(doubleString);
            }
            else
            {
                // Every other type falls back to its own ToString, for example enums give their
                // member name and strings pass through unchanged.
                if (v == null)
                    return string.Empty;
                else
                    return v.ToString();
            }
        }

        /// <summary>
        /// Reading Columns here parses OpeConfig first if the list was never loaded, so an
        /// untouched manager writes back the same column text. An empty list is stored as an empty
        /// string, and TechConfig is always cleared.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        /// <summary>
        /// An unknown column is reported as string, matching how GetValue renders everything as
        /// text. A nullable property is returned as Nullable&lt;T&gt; here, not unwrapped.
        /// </summary>
        public Type GetColumnDataType(string column)
        {
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);
            PropertyInfo propertyInfo = S_Dictionnary[column];
            return propertyInfo.PropertyType;
        }

        /// <summary>
        /// Null means not loaded yet; the getter fills it from OpeConfig on first read and keeps it
        /// afterwards.
        /// </summary>
        private List<string> _Columns;
        public List<string> Columns
        {
            get
            {
                if (_Columns == null)
                {
                    // Once cached, later changes to OpeConfig are not seen until _Columns is set
                    // back to null.
                    if (string.IsNullOrEmpty(SystemConfigurationState.OpeConfig))
                    {
                        _Columns = new List<string>();
                    }
                    else
                    {
                        // Split keeps empty entries, so "A;;B" yields three items, the middle one
                        // empty.
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }
                return _Columns;
            }
            // Assigning null makes the next read parse OpeConfig again; assigning a list makes
            // Synchronize persist that list.
            set { _Columns = value; }
        }

        /// <summary>
        /// Exposes the configuration item code as this manager's description.
        /// </summary>
        public override string Info
        {
            get { return SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }

    /// <summary>
    /// Columns for cancelled sales order lines. It reflects over CashInSalesOrderLine like the next
    /// class, but with its own map and with date-only formatting.
    /// </summary>
    public class CancelledCashInSalesOrderLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        /// <summary>
        /// Same rule as the other static constructors: exactly one direct DisplayAttribute per
        /// property, unique non-null names, or type initialization fails.
        /// </summary>
        static CancelledCashInSalesOrderLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(CashInSalesOrderLine).GetProperties();
            foreach (var p in propertyInfos)
            {
                object[] attributes = p.GetCustomAttributes(typeof(DisplayAttribute), false);
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, p);
            }
        }
        public static string[] GetAllColumns()
        {
            return S_Dictionnary.Keys.ToArray();
        }


        public CancelledCashInSalesOrderLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Falls back to string for names not in the map and leaves Nullable&lt;T&gt; types
        /// wrapped.
        /// </summary>
        public Type GetColumnDataType(string column)
        {
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);
            PropertyInfo propertyInfo = S_Dictionnary[column];
            return propertyInfo.PropertyType;
        }

        /// <summary>
        /// Null line or unknown column gives null, a null property value gives an empty string.
        /// Dates print as day/month/year only, so two lines on the same day with different times
        /// render the same.
        /// </summary>
        public string GetValue(CashInSalesOrderLine line, string column)
        {
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatString = "0.00##";
            string doubleString = "0.###";
            string dateTimeString = "dd/MM/yyyy";
            if (line == null)
                return null;
            if (!S_Dictionnary.ContainsKey(column))
                return null;
            PropertyInfo propertyInfo = S_Dictionnary[column];
            object v = propertyInfo.GetValue(line, null);
            if (v is DateTime)
            {
                return ((DateTime)v).ToString(dateTimeString, cultureInfo);
            }
            else if (v is decimal)
            {
                return ((decimal)v).ToString(floatString);
            }
            else if (v is double)
            {
                return ((double)v).ToString(doubleString);
            }
            else
            {
                if (v == null)
                    return string.Empty;
                else
                    return v.ToString();
            }
        }

        /// <summary>
        /// Persists the list in the same ';'-joined form that the Columns getter parses back.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        private List<string> _Columns;
        /// <summary>
        /// Loaded lazily from OpeConfig on first read and cached from then on.
        /// </summary>
        public List<string> Columns
        {
            get
            {
                if (_Columns == null)
                {
                    if (string.IsNullOrEmpty(SystemConfigurationState.OpeConfig))
                    {
                        _Columns = new List<string>();
                    }
                    else
                    {
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }
                return _Columns;
            }
            set { _Columns = value; }
        }

        public override string Info
        {
            get { return SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }

    /// <summary>
    /// Columns for CashInSalesOrderLine shown with full timestamps.
    /// </summary>
    public class CashInSalesOrderLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        /// <summary>
        /// Builds its own map from the same line type as the cancelled-line manager, so both expose
        /// the same column names.
        /// </summary>
        static CashInSalesOrderLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(CashInSalesOrderLine).GetProperties();
            foreach (var p in propertyInfos)
            {
                object[] attributes = p.GetCustomAttributes(typeof(DisplayAttribute), false);
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, p);
            }
        }
        public static string[] GetAllColumns()
        {
            return S_Dictionnary.Keys.ToArray();
        }


        public CashInSalesOrderLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        public Type GetColumnDataType(string column)
        {
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);
            PropertyInfo propertyInfo = S_Dictionnary[column];
            return propertyInfo.PropertyType;
        }

        /// <summary>
        /// Same lookup and formatting as the cancelled-line version except for the timestamp. HH is
        /// the 24-hour clock, so 3 pm prints as 15:00:00.
        /// </summary>
        public string GetValue(CashInSalesOrderLine line, string column)
        {
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatString = "0.00##";
            string doubleString = "0.###";
            string dateTimeString = "dd/MM/yyyy HH:mm:ss";
            if (line == null)
                return null;
            if (!S_Dictionnary.ContainsKey(column))
                return null;
            PropertyInfo propertyInfo = S_Dictionnary[column];
            object v = propertyInfo.GetValue(line, null);
            if (v is DateTime)
            {
                return ((DateTime)v).ToString(dateTimeString, cultureInfo);
            }
            else if (v is decimal)
            {
                return ((decimal)v).ToString(floatString);
            }
            else if (v is double)
            {
                return ((double)v).ToString(doubleString);
            }
            else
            {
                if (v == null)
                    return string.Empty;
                else
                    return v.ToString();
            }
        }

        /// <summary>
        /// Writing back through Columns forces a parse of OpeConfig when the list was never read.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        private List<string> _Columns;
        /// <summary>
        /// Parsed from OpeConfig on first read; an empty or null OpeConfig gives an empty list
        /// rather than a single empty entry.
        /// </summary>
        public List<string> Columns
        {
            get
            {
                if (_Columns == null)
                {
                    if (string.IsNullOrEmpty(SystemConfigurationState.OpeConfig))
                    {
                        _Columns = new List<string>();
                    }
                    else
                    {
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }
                return _Columns;
            }
            set { _Columns = value; }
        }

        public override string Info
        {
            get { return SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }

    /// <summary>
    /// Columns for CustomerAccountLine. It adds an exclusion filter for column names and reports
    /// nullable properties by their underlying type.
    /// </summary>
    public class CustomerAccountLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        /// <summary>
        /// A duplicate or null display name among CustomerAccountLine's properties makes the type
        /// unusable.
        /// </summary>
        static CustomerAccountLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(CustomerAccountLine).GetProperties();
            foreach (var p in propertyInfos)
            {
                object[] attributes = p.GetCustomAttributes(typeof(DisplayAttribute), false);
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, p);
            }
        }

        public static string[] GetAllColumns()
        {
            return S_Dictionnary.Keys.ToArray();
        }

        /// <summary>
        /// A null exclusion list returns every name. Matching uses List.Contains with default
        /// string equality, so it is case-sensitive: excluding "amount" leaves "Amount" in the
        /// result.
        /// </summary>
        public static IEnumerable<string> GetAllColumns(List<string> columnsToExclude)
        {
            List<string> selectedColumns = new List<string>();
            foreach (var column in S_Dictionnary.Keys)
            {
                if (columnsToExclude == null || !columnsToExclude.Contains(column))
                    selectedColumns.Add(column);
            }
            return selectedColumns;
        }

        public CustomerAccountLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt;: an int? property reports int, and a plain int also reports
        /// int. Unknown names still report string.
        /// </summary>
        public Type GetColumnDataType(string column)
        {
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);
            PropertyInfo propertyInfo = S_Dictionnary[column];
            Type t = Nullable.GetUnderlyingType(propertyInfo.PropertyType);
            if (t != null)
            {
                return t;
            }
            else
            {
                return propertyInfo.PropertyType;
            }
        }

        /// <summary>
        /// Unlike the other managers, a property that reads as null yields null here, not an empty
        /// string, so callers must handle null for both missing and empty values.
        /// </summary>
        public string GetValue(CustomerAccountLine line, string column)
        {
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatString = "0.00##";
            string doubleString = "0.###";
            string dateTimeString = "dd/MM/yyyy HH:mm:ss";
            if (line == null)
                return null;
            if (!S_Dictionnary.ContainsKey(column))
                return null;
            PropertyInfo propertyInfo = S_Dictionnary[column];
            object v = propertyInfo.GetValue(line, null);
            // A DateTime? with a value arrives boxed as DateTime and is printed with date and
            // 24-hour time.
            if (v is DateTime)
            {
                return ((DateTime)v).ToString(dateTimeString, cultureInfo);
            }
            else if (v is decimal)
            {
                return ((decimal)v).ToString(floatString);
            }
            else if (v is double)
            {
                return ((double)v).ToString(doubleString);
            }
            else
            {
                if (v == null)
                    return null;
                else
                    return v.ToString();
            }
        }

        /// <summary>
        /// The stored text is rebuilt from Columns, so edits made through the list or the setter
        /// take effect only after this call.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        private List<string> _Columns;
        /// <summary>
        /// First read parses OpeConfig; later reads return the same cached list instance.
        /// </summary>
        public List<string> Columns
        {
            get
            {
                if (_Columns == null)
                {
                    if (string.IsNullOrEmpty(SystemConfigurationState.OpeConfig))
                    {
                        _Columns = new List<string>();
                    }
                    else
                    {
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }
                return _Columns;
            }
            set { _Columns = value; }
        }

        public override string Info
        {
            get { return SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }

    /// <summary>
    /// Columns for SalesHeaderLine, with the same exclusion filter as the customer account manager
    /// but with nullable types left wrapped.
    /// </summary>
    public class SalesHeaderLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        /// <summary>
        /// Fails type initialization if two SalesHeaderLine properties share a display name.
        /// </summary>
        static SalesHeaderLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(SalesHeaderLine).GetProperties();
            foreach (var p in propertyInfos)
            {
                object[] attributes = p.GetCustomAttributes(typeof(DisplayAttribute), false);
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, p);
            }
        }

        public static string[] GetAllColumns()
        {
            return S_Dictionnary.Keys.ToArray();
        }

        /// <summary>
        /// Builds a new list each call; a null argument means nothing is excluded.
        /// </summary>
        public static IEnumerable<string> GetAllColumns(List<string> columnsToExclude)
        {
            List<string> selectedColumns = new List<string>();
            foreach (var column in S_Dictionnary.Keys)
            {
                if (columnsToExclude == null || !columnsToExclude.Contains(column))
                    selectedColumns.Add(column);
            }
            return selectedColumns;
        }

        public SalesHeaderLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Returns Nullable&lt;T&gt; as is for nullable properties; string for unknown names.
        /// </summary>
        public Type GetColumnDataType(string column)
        {
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);
            PropertyInfo propertyInfo = S_Dictionnary[column];
            return propertyInfo.PropertyType;
        }

        /// <summary>
        /// Null line or unknown column returns null; a null property value returns an empty string;
        /// dates include the 24-hour time.
        /// </summary>
        public string GetValue(SalesHeaderLine line, string column)
        {
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatString = "0.00##";
            string doubleString = "0.###";
            string dateTimeString = "dd/MM/yyyy HH:mm:ss";
            if (line == null)
                return null;
            if (!S_Dictionnary.ContainsKey(column))
                return null;
            PropertyInfo propertyInfo = S_Dictionnary[column];
            object v = propertyInfo.GetValue(line, null);
            if (v is DateTime)
            {
                return ((DateTime)v).ToString(dateTimeString, cultureInfo);
            }
            else if (v is decimal)
            {
                return ((decimal)v).ToString(floatString);
            }
            else if (v is double)
            {
                return ((double)v).ToString(doubleString);
            }
            else
            {
                if (v == null)
                    return string.Empty;
                else
                    return v.ToString();
            }
        }

        /// <summary>
        /// Clears TechConfig and saves the current column list as ';'-joined text.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        private List<string> _Columns;
        /// <summary>
        /// Lazily parsed from OpeConfig; reset to null to reload it.
        /// </summary>
        public List<string> Columns
        {
            get
            {
                if (_Columns == null)
                {
                    if (string.IsNullOrEmpty(SystemConfigurationState.OpeConfig))
                    {
                        _Columns = new List<string>();
                    }
                    else
                    {
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }
                return _Columns;
            }
            set { _Columns = value; }
        }

        /// <summary>
        /// Reports the configuration item code.
        /// </summary>
        public override string Info
        {
            get { return SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }
}
