/*
 * Criteria for selecting cash fund items by date range, type, value type, category, drawer and
 * report, held as public DataMember fields, each of which may be null.
 */
namespace Brimera.Objects
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class CashFundItemFilter
    {
        [DataMember]
        public DateTime? BeginDate;

        [DataMember]
        public DateTime? EndDate;

        [DataMember]
        public string Type;

        [DataMember]
        public string ValueType;

        [DataMember]
        public string Category;

        [DataMember]
        public string CashDrawerCode;

        [DataMember]
        public string ReportNumber;
    }
}
