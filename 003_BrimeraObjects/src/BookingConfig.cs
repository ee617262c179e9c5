/*
 * Holds the settings for a booking API: base addresses for the API and for login, credentials and
 * a store id, with JSON conversion delegated to ObjectHelper. TokenUrl and GetDayBookingUrl build
 * request addresses from these values through HttpClientHelper.Combine. Every setter raises a
 * change notification only on an actual change.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Brimera.Common.Web;

namespace Brimera.Objects
{
    [DataContract]
    public class BookingConfig : BaseObject
    {
        public const string TokenName = "Booking";

        [DataMember]
        public string BaseApiUrl
        {
            get { return _BaseApiUrl; }
            set
            {
                if (_BaseApiUrl != value)
                {
                    _BaseApiUrl = value;
                    NotifyPropertyChanged("BaseApiUrl");
                }
            }
        }
        /// <summary>
        /// Field initializers supply the default base addresses, so a new instance starts with both
        /// addresses set.
        /// </summary>
        private string _BaseApiUrl = "https://booking.posvendor.example:28443";


        [DataMember]
        public string BaseLoginUrl
        {
            get { return _BaseLoginUrl; }
            set
            {
                if (_BaseLoginUrl != value)
                {
                    _BaseLoginUrl = value;
                    NotifyPropertyChanged("BaseLoginUrl");
                }
            }
        }
        private string _BaseLoginUrl = "https://booking.posvendor.example:28443";

        [DataMember]
        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                    NotifyPropertyChanged("UserName");
                }
            }
        }
        private string _UserName;

        [DataMember]
        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password != value)
                {
                    _Password = value;
                    NotifyPropertyChanged("Password");
                }
            }
        }
        private string _Password;

        [DataMember]
        public string StoreId
        {
            get { return _StoreId; }
            set
            {
                if (_StoreId != value)
                {
                    _StoreId = value;
                    NotifyPropertyChanged("StoreId");
                }
            }
        }
        private string _StoreId;

        public BookingConfig() : base()
        {

        }

        /// <summary>
        /// Passes the text to ObjectHelper without any empty check of its own.
        /// BookingSystemConfigurationStateManager only calls it for non-empty text and treats a
        /// null result as a request for a new default config.
        /// </summary>
        public static BookingConfig Deserialize(string dataInJson)
        {
            return ObjectHelper.DeserializeObject<BookingConfig>(dataInJson);
        }
        public static string Serialize(BookingConfig data)
        {
            return ObjectHelper.SerializeObject(data);
        }

        public static string Combine(params string[] paths)
        {
            return String.Join("/", paths);
        }

        public override string ToString()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Appends the stores segment, the store id and a day query to BaseApiUrl. The date is
        /// written as a four-digit year, two-digit month and two-digit day with no separators, and
        /// StoreId goes in as is.
        /// </summary>
        public string GetDayBookingUrl(DateTime date)
        {
            var res = HttpClientHelper.Combine(BaseApiUrl, "stores", StoreId, $"booking/day?day={date:yyyyMMdd}");
            return res;
        }

        /// <summary>
        /// Computed from BaseLoginUrl on each read and carries no [DataMember], so it always
        /// follows the current login address.
        /// </summary>
        public string TokenUrl
        {
            get
            {
                var res = HttpClientHelper.Combine(BaseLoginUrl, "login");
                return res;
            }
        }
    }
}
