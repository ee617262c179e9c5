/*
 * Holds a titled pair of DayPartSalesResumeeReportItem summaries, one for noon and one for
 * evening.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesNoonEveningReportItem : ReportItem
    {

        [System.Runtime.Serialization.DataMember]
        public string Title { get; set; }

        /// <summary>
        /// The initializers give both parts an instance on normal construction.
        /// DataContractSerializer skips constructors and initializers, so both parts stay null
        /// unless the data provides them.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public DayPartSalesResumeeReportItem NoonPart { get; set; }
            = new DayPartSalesResumeeReportItem();

        [System.Runtime.Serialization.DataMember]
        public DayPartSalesResumeeReportItem EveningPart { get; set; }
            = new DayPartSalesResumeeReportItem();

        public SalesNoonEveningReportItem()
        {
        }
    }
}
