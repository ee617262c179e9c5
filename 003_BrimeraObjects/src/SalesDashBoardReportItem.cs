/*
 * Holds a snapshot of a POS session for one report: closed-order figures, whole-session figures,
 * breakdowns by user, hour, sales type and payment type, and stored averages. The static pair
 * converts to and from JSON with Json.NET. Json.NET honors the DataContract opt-in, so only
 * DataMember properties are written. ToCashIn is rebuilt from the two stored totals each time it
 * is read.
 */
using Newtonsoft.Json;
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesDashBoardReportItem : ReportItem
    {
        private string _Title;

        /// <summary>
        /// Null or empty input yields a fresh instance with the default title instead of null.
        /// Otherwise Json.NET builds the object through the parameterless constructor, so a Title
        /// absent from the JSON keeps that default. Malformed JSON throws a Json.NET exception.
        /// </summary>
        public static SalesDashBoardReportItem Deserialize(string data)
        {
            if (!String.IsNullOrEmpty(data)) return JsonConvert.DeserializeObject<SalesDashBoardReportItem>(data);
            else return new SalesDashBoardReportItem();
        }

        public static string Serialize(SalesDashBoardReportItem data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public SalesDashBoardReportItem() : this("TB DE BORD") { }
        public SalesDashBoardReportItem(string title)
        {
            _Title = title;
        }

        [System.Runtime.Serialization.DataMember]
        public string Title { get { return _Title; } set { _Title = value; } }

        [System.Runtime.Serialization.DataMember]
        public DateTime Date { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string ReportNumber { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string PosMachineName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string UserLogin { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal ClosedSalesOrdersTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int ClosedGuestCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int ClosedSalesOrderCount { get; set; }

        /// <summary>
        /// Subtracts the closed total from the session total; for example 1200.00 − 950.00 gives
        /// 250.00. The result is negative when the closed total exceeds the session total.
        /// </summary>
        public decimal ToCashIn
        {
            get { return SessionSalesOrdersTotalDue - ClosedSalesOrdersTotalDue; }
        }

        [System.Runtime.Serialization.DataMember]
        public decimal SessionSalesOrdersTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int SessionGuestCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public NameValueLine[] SessionSalesOrdersTotalDuePerUser { get; set; }

        [System.Runtime.Serialization.DataMember]
        public TimeValueLine[] SessionSalesOrdersPerHour { get; set; }

        [System.Runtime.Serialization.DataMember]
        public SalesBySalesTypeReportItem[] SessionSalesBySalesType { get; set; }

        [System.Runtime.Serialization.DataMember]
        public PaymentLine[] SessionPaymentsByPaymentType { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int SessionSalesOrderCount { get; set; }

        /// <summary>
        /// Both averages are stored values set by the caller, not computed here from the totals and
        /// counts.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public decimal SessionAvgTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal SessionAvgTotalDuePerGuest { get; set; }
    }
}
