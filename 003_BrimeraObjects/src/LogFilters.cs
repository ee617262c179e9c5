/*
 * LogResult pairs an array of log entries with a separate total count. LogFilters carries a date
 * range and per-category boolean switches, with a JSON round trip through Newtonsoft.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class LogResult
    {
        [DataMember]
        public EventLog[] Logs { get; set; }
        /// <summary>
        /// Stored separately from Logs, so it need not equal Logs.Length.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
    }

    [DataContract]
    public class LogFilters
    {
        public static LogFilters Deserialize(string logFiltersInJson)
        {
            if (!string.IsNullOrEmpty(logFiltersInJson))
                return JsonConvert.DeserializeObject<LogFilters>(logFiltersInJson);
            // A null or empty input returns null rather than a default filter, so callers must
            // check the result before use.
            return null;
        }
        public static string Serialize(LogFilters logFilters)
        {
            return JsonConvert.SerializeObject(logFilters);
        }

        [DataMember]
        public DateTime BeginDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public bool UserConnectionLog { get; set; }
        [DataMember]
        public bool AppLog { get; set; }
        [DataMember]
        public bool SalesOrderLog { get; set; }
        [DataMember]
        public bool CashInLog { get; set; }
        [DataMember]
        public bool CashDrawerLog { get; set; }
        [DataMember]
        public bool CancellationLog { get; set; }
        [DataMember]
        public bool CashAutomateLog { get; set; }

    }
}
