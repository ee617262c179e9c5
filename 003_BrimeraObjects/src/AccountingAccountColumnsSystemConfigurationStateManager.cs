/*
 * Lists the columns an accounting export can show, turns one AccountingExportLine into the text of
 * one column, and stores the chosen columns in the wrapped SystemConfigurationState. A static
 * constructor maps each DisplayAttribute name on AccountingExportLine to its property once per
 * process. GetAllColumns, GetColumnDataType and GetValueV4 read that map, while GetValue instead
 * switches on seven fixed names. Columns is loaded lazily from OpeConfig as a semicolon-separated
 * list, falling back to the eight default names. Synchronize writes Columns back, so changes to
 * Columns reach the state only after Synchronize runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.ApplicationObjects;
using Brimera.Common;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Brimera.Objects
{
    public class AccountingAccountColumnsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        #region Constants

        private const string Date = "Date";

        private const string JournalCode = "JournalCode";

        private const string CompteNum = "CompteNum";

        private const string CompteLib = "CompteLib";

        private const string Debit = "Debit";

        private const string Credit = "Credit";

        private const string PieceRef = "PieceRef";

        private const string Poste = "Poste";

        #endregion

        /// <summary>
        /// Maps each display name to its AccountingExportLine property. The static constructor
        /// fills it once, and every instance shares it.
        /// </summary>
        private static Dictionary<string, PropertyInfo> S_Dictionnary;

        /// <summary>
        /// Cached column list. Null means it has not yet been read from OpeConfig; the Columns
        /// getter fills it on first read.
        /// </summary>
        private List<string> _Columns;

        public AccountingAccountColumnsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Builds a fresh array on every call, so callers may change it. This order is the order
        /// Columns starts with when OpeConfig is empty.
        /// </summary>
        public static string[] GetDefaultColumns()
        {
            return new string[]
            {
                Date,
                JournalCode,
                CompteNum,
                CompteLib,
                Debit,
                Credit,
                PieceRef,
                Poste
            };
        }

        static AccountingAccountColumnsSystemConfigurationStateManager()
        {
            S_Dictionnary = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] properties = typeof(AccountingExportLine).GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                object[] attributes = propertyInfo.GetCustomAttributes(typeof(DisplayAttribute), false);

                // A property is mapped only if it carries exactly one DisplayAttribute. Two
                // properties with the same Name make Add throw, which fails the type initializer
                // and with it every later use of the class.
                if (attributes != null && attributes.Length == 1)
                    S_Dictionnary.Add((attributes[0] as DisplayAttribute).Name, propertyInfo);
            }
        }

        /// <summary>
        /// Copies the keys collected by the static constructor, so the result can hold names that
        /// GetDefaultColumns does not list, and the reverse.
        /// </summary>
        public static string[] GetAllColumns()
        {
            return S_Dictionnary.Keys.ToArray();
        }

        /// <summary>
        /// A null exclusion list returns every name. Matching uses List.Contains, so it is exact
        /// and case-sensitive. A new list is built on each call.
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
        /// A name not in the map is reported as string, so callers can treat it as plain text. A
        /// null name makes ContainsKey throw.
        /// </summary>
        public Type GetColumnDataType(string column)
        {
            if (!S_Dictionnary.ContainsKey(column))
                return typeof(string);

            PropertyInfo propertyInfo = S_Dictionnary[column];

            return propertyInfo.PropertyType;
        }

        /// <summary>
        /// Formats through the reflection map. A null line or an unknown column gives null, and a
        /// property holding null gives an empty string. A DateTime? that has a value boxes to
        /// DateTime, so it takes the date branch.
        /// </summary>
        public string GetValueV4(AccountingExportLine line, string column)
        {
            System.Globalization.CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string floatFormat = "0.00##";
            string decFormat = "0.###";
            string dateFormat = "dd/MM/yyyy";

            if (line == null)
                return null;

            if (!S_Dictionnary.ContainsKey(column))
                return null;

            PropertyInfo propertyInfo = S_Dictionnary[column];
            object obj = propertyInfo.GetValue(line, null);
            if (obj is DateTime)
            {
                return ((DateTime)obj).ToString(dateFormat, cultureInfo);
            }
            else if (obj is decimal)
            {
                // No culture is passed here, so the current thread's culture picks the decimal
                // separator. At least two and at most four decimals are shown: 12.5 gives 12.50
                // and 3.14159 gives 3.1416.
                return ((decimal)obj).ToString(floatFormat);
            }
            else if (obj is double)
            {
                // Shows up to three decimals with none forced, also in the current culture: 2.5
                // gives 2.5 and 1.23456 gives 1.235.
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
        /// Reads the seven named properties directly instead of going through the map. A null line
        /// gives null, and any other name, Poste included, reaches the final branch and returns
        /// null.
        /// </summary>
        public string GetValue(AccountingExportLine line, string column)
        {
            System.Globalization.CultureInfo cultureInfo = ObjectHelper.GetFrCultureInfo();
            string monetaryFormat = "0.0000##";
            string dateTimeFormat = "dd/MM/yyyy";

            if (line == null)
                return null;

            if (column == Date)
            {
                return line.Date.ToString(dateTimeFormat, cultureInfo);
            }
            else if (column == JournalCode)
            {
                return line.JournalCode;
            }
            else if (column == CompteNum)
            {
                return line.CompteNum;
            }
            else if (column == CompteLib)
            {
                return line.CompteLib;
            }
            else if (column == Debit)
            {
                // Shows four to six decimals in the culture returned by GetFrCultureInfo, so
                // 1234.5 prints as 1234, that culture's decimal separator, then 5000.
                return line.Debit.ToString(monetaryFormat, cultureInfo);
            }
            else if (column == Credit)
            {
                return line.Credit.ToString(monetaryFormat, cultureInfo);
            }
            else if (column == PieceRef)
            {
                return line.PieceRef;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reading Columns loads it first if it was never read, so an untouched manager writes back
        /// either the stored list or the defaults. TechConfig is cleared since the whole list lives
        /// in OpeConfig.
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
                    // A null or empty OpeConfig selects the defaults. So a list saved as empty is
                    // written as an empty string and read back as the eight default names.
                    if (string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig))
                    {
                        _Columns = GetDefaultColumns().ToList();
                    }
                    else
                    {
                        // Split keeps empty entries, so a stored A;;B yields three names, one of
                        // them empty. GetValue answers the empty name with null.
                        _Columns = new List<string>(SystemConfigurationState.OpeConfig.Split(';'));
                    }
                }

                return _Columns;
            }
            set
            {
                // Setting null drops the cache, and the next read reloads from OpeConfig. The list
                // given is kept by reference, so later changes to it show up at Synchronize.
                _Columns = value;
            }
        }

        /// <summary>
        /// Identifies this setting by its item code rather than by the stored column list.
        /// </summary>
        public override string Info
        {
            get { return this.SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }
}
