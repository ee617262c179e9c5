/*
 * Holds one report block pairing two named SalesLineComparison totals, In and Out, with two lists
 * of detail comparisons and a title.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{	
    [DataContract]
	public class OriginDetailReportItem : ReportItem
	{
        [DataMember]
        public SalesLineComparison In { get; set; } = new SalesLineComparison() { Name = "CAISSES" };

        [DataMember]
        public SalesLineComparison Out { get; set; } = new SalesLineComparison() { Name = "PLATEFORMES" };

        [DataMember]
        public List<SalesLineComparison> DetailInList { get; set; } = new List<SalesLineComparison>();

        [DataMember]
        public List<SalesLineComparison> DetailOutList { get; set; } = new List<SalesLineComparison>();
		
		public OriginDetailReportItem()
		{
		}

		public OriginDetailReportItem(string title)
		{
			Title = title;
		}

        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Not a DataMember, so it is not serialized and is recomputed from In and Out wherever it
        /// is read; the detail lists do not feed into it.
        /// </summary>
        public decimal TotalAll
        {
            get
            {
                return this.In.Value + this.Out.Value;
            }
        }	
	}
}
