/*
 * One dated operation line for a report, with value, label, comment and a signed text form of the
 * value.
 */
using System;
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class OperationLineReportItem : ReportItem
    {
        public OperationLineReportItem() { }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Formats with two decimals and prefixes "+" only for positive values: 12.5 gives
        /// "+12.50", zero gives "0.00", and -3 gives "-3.00" from the format itself. The decimal
        /// separator follows the current culture.
        /// </summary>
        public string ValueString 
        {
            get 
            {
                if (Value > decimal.Zero)
                {
                    return "+" + Value.ToString("0.00");
                }
                else
                {
                    return  Value.ToString("0.00");
                }
            }
        }
    }
}
