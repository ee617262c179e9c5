/*
 * Lets a user choose which columns of three report line types (stock movements, gift card
 * operations, sales details) are shown, and turns each chosen cell into text. Each manager builds,
 * once per type, a map from a property's Display name to that property, and those Display names
 * are the column names. The chosen columns live in the wrapped SystemConfigurationState as
 * ';'-separated OpeConfig text: Columns parses it on first access and Synchronize writes the list
 * back. GetValue and GetColumnDataType look each chosen column up in the map to read and type a
 * line's value.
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
    public class ProductStockMovementLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {

        /// <summary>
        /// Filled once by the static constructor and only read afterwards; keys are Display names,
        /// values the properties they label.
        /// </summary>
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        static ProductStockMovementLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(ProductStockMovementLine).GetProperties();
            foreach (var p in propertyInfos)
            {
                // Only properties carrying exactly one DisplayAttribute become columns. Display
                // names must be distinct, because Dictionary.Add throws on a repeated key and the
                // type would then fail to initialize.
                object[] attributes = p.GetCustomAttributes(typeof(DisplayAttribute), false);
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, p);
            }
        }
        public static string[] GetAllColumns()
        {
            // Returns a new array of the keys, so a caller may change it without touching the map.
            return S_Dictionnary.Keys.ToArray();
        }

        public ProductStockMovementLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }


        public string GetValue(ProductStockMovementLine line, string column)
        {
            // Only dates use the French culture; decimals and doubles take the current thread
            // culture for their separator. Example: 12.5m gives 12.50 and 1.23456m gives 1.2346
            // (two to four decimals), while the double 2.0 gives 2 and 1.23456 gives 1.235.
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatString = "0.00##";
            string doubleString = "0.###";
            string dateTimeString = "dd/MM/yyyy";
            // A null line or a column absent from the map gives null, unlike the empty string
            // returned for a null property value.
            if (line == null)
                return null;
            if (!S_Dictionnary.ContainsKey(column))
                return null;
            PropertyInfo propertyInfo = S_Dictionnary[column];
            object v = propertyInfo.GetValue(line, null);
            // A nullable property holding a value is boxed as its underlying type, so decimal? and
            // DateTime? values are formatted here too; one without a value reaches the null branch
            // below.
            if (v is DateTime)
            {
                // Stock movement dates keep only day, month and year; the two other managers also
                // print the time.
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
                // Other types such as int, string, bool and enums use their own ToString.
                if (v == null)
                    return string.Empty;
                else
                    return v.ToString();
            }
        }

        public override void Synchronize()
        {
            // Joins the list back, e.g. [Date, Qty] becomes "Date;Qty"; an empty list gives "",
            // which reads back as an empty list. TechConfig is cleared, as this manager stores
            // nothing in it.
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        public Type GetColumnDataType(string column)
        {
            // Unknown columns are typed as string, matching GetValue's text output; known ones
            // return the declared type, e.g. Nullable<decimal> for a decimal? property.
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);
            PropertyInfo propertyInfo = S_Dictionnary[column];
            return propertyInfo.PropertyType;
        }

        private List<string> _Columns;
        public List<string> Columns
        {
            get
            {
                // Parsed once and cached: later changes to OpeConfig are not seen until the setter
                // replaces the list, and edits to the list reach OpeConfig only through
                // Synchronize.
                if (_Columns == null)
                {
                    if (string.IsNullOrEmpty(SystemConfigurationState.OpeConfig))
                    {
                        _Columns = new List<string>();
                    }
                    else
                    {
                        // Names are kept as stored, with no trimming; "A;;B" yields an empty name,
                        // and a name absent from the map stays listed but GetValue gives null for
                        // it.
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }
                return _Columns;
            }
            // Assigning null makes the next read parse OpeConfig again.
            set { _Columns = value; }
        }

        public override string Info
        {
            // Info shows the configuration item code rather than the column list.
            get { return SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }

    /// <summary>
    /// Same scheme as the stock movement manager, applied to GiftCardOperationLine, with an extra
    /// column filter and dates printed with the time.
    /// </summary>
    public class GiftCardOperationLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        static GiftCardOperationLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(GiftCardOperationLine).GetProperties();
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
        /// Keeps the map's columns not named in columnsToExclude, compared exactly; a null list
        /// excludes nothing. Example: keys A, B, C with exclusion [B] give A and C.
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

        public GiftCardOperationLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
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

        public string GetValue(GiftCardOperationLine line, string column)
        {
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatString = "0.00##";
            string doubleString = "0.###";
            // Gift card dates include the time to the second, on a 24-hour clock.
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

        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        private List<string> _Columns;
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
    /// Same scheme again for SalesDetailLine; its map is separate, so column names are checked
    /// against SalesDetailLine's Display names only.
    /// </summary>
    public class SalesDetailLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private static Dictionary<string, PropertyInfo> S_Dictionnary;
        static SalesDetailLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] propertyInfos = typeof(SalesDetailLine).GetProperties();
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
        /// The exclusion list is checked once per map key, so a name in it that is not a column has
        /// no effect.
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

        public SalesDetailLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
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

        public string GetValue(SalesDetailLine line, string column)
        {
            CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatString = "0.00##";
            string doubleString = "0.###";
            // Sales detail dates, like gift card ones, carry the time to the second.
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

        public override void Synchronize()
        {
            // Must be called after editing Columns for the selection to be kept in OpeConfig.
            SystemConfigurationState.OpeConfig = string.Join(";", Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        private List<string> _Columns;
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
}
