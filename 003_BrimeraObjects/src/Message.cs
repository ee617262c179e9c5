/*
 * A message record with source and target machine and user fields, action and type strings, a
 * status, content, dates and an in-memory Tag, converted to and from JSON through Json.NET. Only
 * [DataMember] members are written, and Tag is also marked [JsonIgnore], so it is never written.
 * ActionLabel and IsRequired are worked out from Action on every read: the first through
 * MessageActionLabel, the second by excluding two actions.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class Message : BaseObject
    {
        public static Message Deserialize(string dataInJson)
        {
            // Unlike the redirection rules, a null or empty string gives null rather than a new
            // object, so callers must check the result.
            if (!string.IsNullOrEmpty(dataInJson)) return JsonConvert.DeserializeObject<Message>(dataInJson);
            else return null;
        }

        public static string Serialize(Message msg)
        {
            return JsonConvert.SerializeObject(msg);
        }

        public Message()
        {
            // Stamps the local time at construction. Json.NET calls this constructor when reading
            // and then overwrites xModifiedDate if the JSON contains it, so a message without that
            // field gets the time it was read. CreateDate is not set here and stays
            // DateTime.MinValue until assigned.
            this.xModifiedDate = DateTime.Now;
        }

        [DataMember]
        public Guid MessageId { get; set; }

        [DataMember]
        public string SourcePosMachine { get; set; }

        [DataMember]
        public string TargetPosMachine { get; set; }

        [DataMember]
        public string SourceUserLogin { get; set; }

        [DataMember]
        public string TargetUserLogin { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public int Status { get; set; }

        private string _Content;
        [DataMember]
        public string Content
        {
            get { return _Content; }
            set
            {
                if (_Content != value)
                {
                    _Content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }

        private string _Comment;
        [DataMember]
        public string Comment
        {
            get { return _Comment; }
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    NotifyPropertyChanged("Comment");
                }
            }
        }

        private DateTime _CreateDate;
        [DataMember]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set
            {
                if (_CreateDate != value)
                {
                    _CreateDate = value;
                    NotifyPropertyChanged("CreateDate");
                }
            }
        }

        private DateTime? _LimitDate;
        [DataMember]
        public DateTime? LimitDate
        {
            get { return _LimitDate; }
            set
            {
                if (_LimitDate != value)
                {
                    _LimitDate = value;
                    NotifyPropertyChanged("LimitDate");
                }
            }
        }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        object _Tag;
        [JsonIgnore]
        public object Tag
        {
            get { return this._Tag; }
            set { this._Tag = value; }
        }

        public string ActionLabel
        {
            get 
            {
                // Actions without a label fall back to the raw Action text, e.g. "CheckPurge"
                // shows as "CheckPurge".
                return MessageActionLabel.GetFromAction(this.Action);
            }
        }

        public bool IsRequired
        {
            get
            {
                // Only SendToPreparation and SendRealTimeData count as not required; any other
                // action, including null or an unknown string, gives true.
                if (this.Action == MessageAction.SendToPreparation) return false;
                else if (this.Action == MessageAction.SendRealTimeData) return false;
                else return true;
            }
        }
    }
}
