/*
 * Carries the result of printing a report: a title, the report items involved, a command string, a
 * print type, a document name and raw byte content. Title, Type and DocumentName notify bound
 * views when they change; the other members are plain auto-properties with no notification.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]

    public class ReportPrintResult : BaseObject
    {
        /// <summary>
        /// The three values defined for Type; since Type is a plain string, nothing restricts it to
        /// these, and comparing against them is ordinal and case-sensitive.
        /// </summary>
        public const string PRINT_TYPE_POS = "POS";
        public const string PRINT_TYPE_NONE = "NONE";
        public const string PRINT_TYPE_PDF = "PDF";

        [DataMember]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if (this._Title != value)
                {
                    this._Title = value;
                    this.NotifyPropertyChanged("Title");
                }
            }
        }
        private string _Title;

        [DataMember]
        public ReportItem[] ReportItems { get; set; }

        [DataMember]
        public string Commands { get; set; }

        [DataMember]
        public string Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                if (this._Type != value)
                {
                    this._Type = value;
                    this.NotifyPropertyChanged("Type");
                }
            }
        }
        private string _Type;



        [DataMember]
        public string DocumentName
        {
            get
            {
                return this._DocumentName;
            }
            set
            {
                if (this._DocumentName != value)
                {
                    this._DocumentName = value;
                    this.NotifyPropertyChanged("DocumentName");
                }
            }
        }
        private string _DocumentName;

        /// <summary>
        /// Raw bytes with no change notification; null until assigned.
        /// </summary>
        [DataMember]
        public byte[] Content
        {
            get;
            set;
        }
    }
}
