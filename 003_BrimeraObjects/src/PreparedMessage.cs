/*
 * Holds a reusable text message with a category and a type, with every instance property marked
 * for DataContract serialization. Message and Category raise a change notification only when the
 * value differs; the id, modification date, login and type are plain auto-properties that raise
 * none.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class PreparedMessage : BaseObject
    {
        /// <summary>
        /// This field is static and not a DataMember, so it is never serialized with a message.
        /// </summary>
        public static readonly string FilePrefix = "PPM_";

        [DataMember]
        public Guid PreparedMessageId { get; set; }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public string ModifiedUserLogin { get; set; }

        string _Message;
        [DataMember]
        public string Message
        {
            get { return _Message; }
            set
            {
                if (_Message != value)
                {
                    _Message = value;
                    NotifyPropertyChanged(nameof(Message));
                }
            }
        }

        string _Category;
        [DataMember]
        public string Category
        {
            get { return _Category; }
            set
            {
                if (_Category != value)
                {
                    _Category = value;
                    NotifyPropertyChanged(nameof(Category));
                }
            }
        }

        [DataMember]
        public EPreparedMessageType Type { get; set; }

    }

    // -------------------------------------------------------------------------
}
