/*
 * A bindable search context made of a label plus a default customer login, closing machine name
 * and document type. Each setter notifies only when the value actually changes. IsCustomerContext
 * is derived from DefaultCustomerLogin, which is why that setter raises both names. The single
 * constructor requires the label.
 */
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderHistoryContext : BaseObject
    {
        string _ContextLabel;

        /// <summary>
        /// Writes the backing field directly, so setting the initial label raises no ContextLabel
        /// notification.
        /// </summary>
        public SalesOrderHistoryContext(string contextLabel)
            : base()
        {
            _ContextLabel = contextLabel;
        }

        [DataMember]
        public string ContextLabel
        {
            get { return _ContextLabel; }
            set { if (_ContextLabel != value) { _ContextLabel = value; NotifyPropertyChanged("ContextLabel"); } }
        }

        string _DefaultCustomerLogin;
        [DataMember]
        public string DefaultCustomerLogin
        {
            get { return _DefaultCustomerLogin; }
            set { if (_DefaultCustomerLogin != value) { _DefaultCustomerLogin = value; NotifyPropertyChanged("DefaultCustomerLogin"); NotifyPropertyChanged("IsCustomerContext"); } }
        }

        string _DefaultClosedMachineName;
        [DataMember]
        public string DefaultClosedMachineName
        {
            get { return _DefaultClosedMachineName; }
            set { if (_DefaultClosedMachineName != value) { _DefaultClosedMachineName = value; NotifyPropertyChanged("DefaultClosedMachineName"); } }
        }
        string _DefaultDocumentType;
        [DataMember]
        public string DefaultDocumentType
        {
            get { return _DefaultDocumentType; }
            set { if (_DefaultDocumentType != value) { _DefaultDocumentType = value; NotifyPropertyChanged("DefaultDocumentType"); } }
        }

        /// <summary>
        /// True for any non-empty login. Both null and "" give false. Without a DataMember
        /// attribute it is recomputed after deserialization rather than sent.
        /// </summary>
        public bool IsCustomerContext
        {
            get { return !string.IsNullOrEmpty(DefaultCustomerLogin); }

        }


    }

   
}
