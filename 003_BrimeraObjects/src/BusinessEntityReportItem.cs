/*
 * Carries one business entity's data for a report: an optional title plus the entity, its header,
 * its data record and its primary address. All five members are marked as data members, so the
 * contract serializer transfers every one of them.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class BusinessEntityReportItem : ReportItem
    {
        #region private fields
        private string _Title;
        #endregion

        #region ctor
        public BusinessEntityReportItem()
        {

        }
        /// <summary>
        /// Only the title is set here; the entity, header, data and address stay null until the
        /// caller assigns them.
        /// </summary>
        public BusinessEntityReportItem(string title)
        {
            _Title = title;
        }
        #endregion

        #region public properties
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        [DataMember]
        public BusinessEntity BusinessEntity { get; set; }
        [DataMember]
        public BusinessEntityHeader BusinessEntityHeader { get; set; }
        [DataMember]
        public BusinessEntityData BusinessEntityData { get; set; }
        [DataMember]
        public Address PrimaryAddress { get; set; }
        #endregion
    }
}
