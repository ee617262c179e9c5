/*
 * Two BaseObject-derived data contracts that carry sales order data through DataContract
 * serialization. SalesOrderForMobile summarises one order. Most of its properties use a backing
 * field and call NotifyPropertyChanged only when the assigned value differs from the stored one.
 * Some setters also raise a second name: Name raises DisplayName, and TotalDue raises
 * TotalRemainDue, so bindings on those names refresh too. SalesOrderGenConfig holds
 * auto-properties only and raises no notifications.
 */
using Brimera.ApplicationObjects;
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderForMobile : BaseObject
    {

        /// <summary>
        /// SalesOrderId, like the other auto-properties in this class, changes silently with no
        /// property-changed event.
        /// </summary>
        [DataMember]
        public Guid SalesOrderId { get; set; }

        string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { if (_Name != value) { _Name = value; NotifyPropertyChanged("Name"); NotifyPropertyChanged("DisplayName"); } }
        }

        ESalesStatus _Status;
        [DataMember]
        public ESalesStatus Status
        {
            get { return _Status; }
            set { if (_Status != value) { _Status = value; NotifyPropertyChanged("Status"); } }
        }

        /// <summary>
        /// The != check uses lifted nullable comparison. null != 0 is true, so changing GuestCount
        /// from null to 0 does notify, while null to null does not.
        /// </summary>
        Int32? _GuestCount;
        [DataMember]
        public Int32? GuestCount
        {
            get { return _GuestCount; }
            set { if (_GuestCount != value) { _GuestCount = value; NotifyPropertyChanged("GuestCount"); } }
        }

        /// <summary>
        /// The send level and its status are plain auto-properties. Bindings on them are not told
        /// when they change.
        /// </summary>
        [DataMember]
        public Int32 CurrentLevelToSend { get; set; }
        [DataMember]
        public Int32 CurrentLevelSendStatus { get; set; }

        /// <summary>
        /// Formats CurrentLevelToSend: 0 gives "D", and any other value gives "N" plus the number,
        /// so 2 gives "N2" and -1 gives "N-1". It has no DataMember attribute, so it is not
        /// serialized and is recomputed on each side from CurrentLevelToSend.
        /// </summary>
        public String LastRequesteLevelToString
        {
            get
            {
                if (CurrentLevelToSend == 0) return "D";
                else return "N" + CurrentLevelToSend;
            }
        }

        [DataMember]
        public Int32? NextLevelToSend { get; set; }

       

        /// <summary>
        /// TotalDue notifies both its own name and TotalRemainDue.
        /// </summary>
        decimal _TotalDue;
        [DataMember]
        public decimal TotalDue
        {
            get { return _TotalDue; }
            set { if (_TotalDue != value) { _TotalDue = value; NotifyPropertyChanged("TotalDue"); NotifyPropertyChanged("TotalRemainDue"); } }
        }

        [DataMember]
        public DateTime CreateDate { get; set; }

        string _CreateUserLogin;
        [DataMember]
        public string CreateUserLogin
        {
            get { return _CreateUserLogin; }
            set { if (_CreateUserLogin != value) { _CreateUserLogin = value; NotifyPropertyChanged("CreateUserId"); } }
        }

        string _CreatePosMachineName;
        [DataMember]
        public string CreatePosMachineName
        {
            get { return _CreatePosMachineName; }
            set { if (_CreatePosMachineName != value) { _CreatePosMachineName = value; NotifyPropertyChanged("CreatePosMachineName"); } }
        }
        string _CustomerLogin;
        [DataMember]
        public string CustomerLogin
        {
            get { return _CustomerLogin; }
            set { if (_CustomerLogin != value) { _CustomerLogin = value; NotifyPropertyChanged("CustomerLogin"); } }
        }

        string _Information;
        [DataMember]
        public string Information
        {
            get { return _Information; }
            set { if (_Information != value) { _Information = value; NotifyPropertyChanged("Information"); } }
        }

        /// <summary>
        /// Table (ou prestation dans le cas de vente hotelière).
        /// </summary>
        Guid? _SalesLocationItemId;
        [DataMember]
        public Guid? SalesLocationItemId
        {
            get { return _SalesLocationItemId; }
            set { if (_SalesLocationItemId != value) { _SalesLocationItemId = value; NotifyPropertyChanged("SalesLocationItemId"); } }
        }

        string _EditPosMachineName;
        [DataMember]
        public string EditPosMachineName
        {
            get { return _EditPosMachineName; }
            set { if (_EditPosMachineName != value) { _EditPosMachineName = value; NotifyPropertyChanged("EditPosMachineName"); } }
        }

        /// <summary>
        /// The sales type name and code are sent as plain auto-properties without change
        /// notification.
        /// </summary>
        [DataMember]
        public string SalesTypeName { get; set; }


        [DataMember]
        public string SalesTypeCode { get; set; }

    }

    /// <summary>
    /// Inherits BaseObject but uses only auto-properties, so none of its members raise change
    /// events.
    /// </summary>
    [DataContract]
    public class SalesOrderGenConfig : BaseObject
    {
        [DataMember]
        public string PaymentTypeName { get; set; }
        [DataMember]
        public Int32? GuestCount { get; set; }
        [DataMember]
        public String CreateUserLogin { get; set; }


    }
}
