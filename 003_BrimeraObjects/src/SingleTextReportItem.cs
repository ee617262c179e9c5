/*
 * Describes one piece of report text with its alignment, font size, weight and style, plus flags
 * for line break, border and underline. Every member is serialized, and paragraph items group
 * several of these.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SingleTextReportItem : ReportItem
    {
        #region ctor
        public SingleTextReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public ETextAlignment TextAlignment { get; set; }
        [DataMember]
        public EFontSize FontSize { get; set; }
        [DataMember]
        public EFontWeight FontWeight { get; set; }
        [DataMember]
        public EFontStyle FontStyle { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public bool CrLf { get; set; }
        [DataMember]
        public bool Border { get; set; }
        [DataMember]
        public bool Underline { get; set; }
        #endregion
    }
}
