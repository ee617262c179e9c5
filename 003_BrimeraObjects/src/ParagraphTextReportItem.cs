/*
 * Groups single text items into one paragraph and hands them out one by one when the report is
 * flattened.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ParagraphTextReportItem : ReportItem
    {
        #region ctor
        /// <summary>
        /// Starts the paragraph with exactly one item; the parameterless constructor leaves the
        /// array null.
        /// </summary>
        public ParagraphTextReportItem(SingleTextReportItem firstItem)
        {
            this.SingleTextReportItems = new SingleTextReportItem[] { firstItem };
        }
        public ParagraphTextReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public SingleTextReportItem[] SingleTextReportItems { get; set; }
        #endregion

        #region public overriden methods
        /// <summary>
        /// Returns the stored array itself through covariance, so null comes back if nothing was
        /// set.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            return this.SingleTextReportItems;
        }
        #endregion
    }
}
