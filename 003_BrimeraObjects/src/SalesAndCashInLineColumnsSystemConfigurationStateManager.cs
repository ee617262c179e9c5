/*
 * Lists the columns available for SalesAndCashInLine rows, renders one row's value for a column as
 * text, and stores the selected columns in a SystemConfigurationState. A static constructor pairs
 * each DisplayAttribute name on SalesAndCashInLine with its property. GetAllColumns, its exclusion
 * overload, GetColumnDataType and GetValue resolve names through that pairing. Columns is read
 * lazily from OpeConfig as semicolon-separated names, starting empty when nothing is stored, and
 * Synchronize saves it and clears TechConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.ApplicationObjects;
using Brimera.Common;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    public class SalesAndCashInLineColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        /// <summary>
        /// Built once per process from SalesAndCashInLine properties and shared by all instances.
        /// </summary>
        private static Dictionary<string, PropertyInfo> S_Dictionnary;

        private List<string> _Columns;

        public SalesAndCashInLineColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        static SalesAndCashInLineColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] properties = typeof(SalesAndCashInLine).GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                object[] attributes = propertyInfo.GetCustomAttributes(typeof(DisplayAttribute), false);

                // Each mapped property needs exactly one DisplayAttribute. A duplicate Name makes
                // Add throw and fails the type initializer.
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, propertyInfo);
            }
        }

        public static string[] GetAllColumns()
        {
            return S_Dictionnary.Keys.ToArray();
        }

        /// <summary>
        /// Returns a new list of mapped names minus the excluded ones; null excludes nothing. With
        /// keys Amount and Mode and an exclusion list holding Mode, only Amount is returned.
        /// </summary>
        public static IEnumerable<string> GetAllColumns(List<string> columnsToExclude)
        {
            List<string> columns = new List<string>();
            foreach (string key in S_Dictionnary.Keys)
            {
                if (columnsToExclude == null || (!columnsToExclude.Contains(key)))
                    columns.Add(key);
            }

            return columns;
        }

        /// <summary>
        /// Names outside the map are treated as string.
        /// </summary>
        public Type GetColumnDataType(string column)
        {
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);

            PropertyInfo propertyInfo = S_Dictionnary[column];

            return propertyInfo.PropertyType;
        }

        /// <summary>
        /// A null line or an unmapped column gives null, and a null property value gives an empty
        /// string. Decimals keep two to four places in the current culture, so 3.14159 gives
        /// 3.1416. Doubles keep up to three places, so 2.5 gives 2.5.
        /// </summary>
        public string GetValue(SalesAndCashInLine line, string column)
        {
            System.Globalization.CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatFormat = "0.00##";
            string decFormat = "0.###";
            string dateTimeFormat = "dd/MM/yyyy HH:mm:ss";

            if (line == null)
                return null;

            if (!S_Dictionnary.ContainsKey(column))
                return null;

            PropertyInfo propertyInfo = S_Dictionnary[column];
            object obj = propertyInfo.GetValue(line, null);
            if (obj is DateTime)
            {
                // Day, month, year, then the 24-hour time to the second, using the culture from
                // GetFrCultureInfo.
                return ((DateTime)obj).ToString(dateTimeFormat, cultureInfo);
            }
            else if (obj is decimal)
            {
                return ((decimal)obj).ToString(floatFormat);
            }
            else if (obj is double)
            {
                return ((double)obj).ToString(decFormat);
            }
            else
            {
                if (obj == null)
                    return string.Empty;

                return obj.ToString();
            }
        }

        /// <summary>
        /// Reading Columns loads it first if it was never read, so the saved text matches either
        /// the stored list or the current one.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = string.Join(";", this.Columns.ToArray());
            SystemConfigurationState.TechConfig = null;
        }

        public List<string> Columns
        {
            get
            {
                if (_Columns == null)
                {
                    // Nothing stored gives an empty selection. Saving an empty list writes an
                    // empty string, which reloads as empty.
                    if (string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig))
                    {
                        _Columns = new List<string>();
                    }
                    else
                    {
                        // Pieces are not trimmed or checked, so empty entries and unmapped names
                        // stay, and GetValue returns null for them.
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }

                return _Columns;
            }
            set
            {
                // Null clears the cache so the next read reloads from OpeConfig.
                _Columns = value;
            }
        }

        public override string Info
        {
            get { return this.SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }
}
