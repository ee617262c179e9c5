/*
 * Holds one event logged by a point-of-sale machine and can rebuild it from a comma-separated text
 * line. The parsing constructor fills the properties in a fixed field order. Most setters store
 * the value and raise a change notification through the base class only when the value actually
 * differs. HasReportedSignature has no storage of its own; it is the inverse of
 * IsFirstDigitalSignature, and only the latter is marked for serialization.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Brimera.ApplicationObjects;
using System.Globalization;

using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class PosMachineEvent : BaseObject
    {
        public PosMachineEvent () : base() { }

        /// <summary>
        /// A null, empty or whitespace line leaves every property at its default. Fields 0 to 7 are
        /// read without a length check, so a line with fewer than eight fields throws
        /// IndexOutOfRangeException. A non-numeric position makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        public PosMachineEvent(string line)
            : base()
        {
            if(!string.IsNullOrWhiteSpace (line))
            {
                // StringSplitOptions.None keeps empty fields, so positions stay aligned: "a,,b"
                // splits into three parts with an empty middle one. There is no quoting, so a
                // comma inside a text field shifts every later field.
                string[] parts = line.Split(new[] { "," }, StringSplitOptions.None);

                DateTime operationDate;
                // The timestamp must be exactly fourteen digits in the given pattern. Anything
                // else falls back to the current local time instead of failing.
                if (!DateTime.TryParseExact (parts[4], "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out operationDate))
                    operationDate = DateTime.Now;

                Position = Convert.ToInt32(parts[0]);
                OperationCode = parts[1];
                Description = parts[2];
                ContextualData = parts[3];
                OperationDate = operationDate;
                UserLogin = parts[5];
                PosMachineName = parts[6];
                // Only an exact uppercase "O" counts as a reported signature. Any other value,
                // including "o" or an empty field, marks the event as the first digital signature.
                HasReportedSignature = (parts[7] == "O");
                // Lines with only eight fields leave both signature properties null.
                if(parts.Length > 8)
                    PreviousDigitalSignature = parts[8];

                if (parts.Length > 9)
                    DigitalSignature = parts[9];
            }
        }

        /// <summary>
        /// Position and OperationDate are plain auto-properties, so changing them raises no change
        /// notification.
        /// </summary>
        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public DateTime OperationDate { get; set; }

		string _OperationCode;
		[DataMember]
        public string OperationCode
        {
            get
            {
                return _OperationCode;
            }

            set
            {
                // Strings are compared by value, so assigning identical text raises no
                // notification.
                if(_OperationCode != value)
                {
                    _OperationCode = value;
                    NotifyPropertyChanged("OperationCode");
                }
            }
        }

		string _Description;
		[DataMember]
        public string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                if(_Description != value)
                {
                    _Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

		string _ContextualData;
		[DataMember]
        public string ContextualData
        {
            get
            {
                return _ContextualData;
            }

            set
            {
                if(_ContextualData != value)
                {
                    _ContextualData = value;
                    NotifyPropertyChanged("ContextualData");
                }
            }
        }

        string _PreviousDigitalSignature;
        [DataMember]
        public string PreviousDigitalSignature
        {
            get
            {
                return _PreviousDigitalSignature;
            }

            set
            {
                if (_PreviousDigitalSignature != value)
                {
                    _PreviousDigitalSignature = value;
                    NotifyPropertyChanged("PreviousDigitalSignature");
                }
            }
        }

        string _DigitalSignature;
        [DataMember]
        public string DigitalSignature
        {
            get
            {
                return _DigitalSignature;
            }

            set
            {
                if (_DigitalSignature != value)
                {
                    _DigitalSignature = value;
                    NotifyPropertyChanged("DigitalSignature");
                }
            }
        }

        bool _IsFirstDigitalSignature;
        [DataMember]
        public bool IsFirstDigitalSignature
        {
            get
            {
                return _IsFirstDigitalSignature;
            }

            set
            {
                if (_IsFirstDigitalSignature != value)
                {
                    _IsFirstDigitalSignature = value;
                    NotifyPropertyChanged("IsFirstDigitalSignature");
                }
            }
        }

        /// <summary>
        /// Not serialized and not notified under its own name. Setting it goes through the
        /// IsFirstDigitalSignature setter, which reports the change as "IsFirstDigitalSignature".
        /// </summary>
        public bool HasReportedSignature
        {
            get { return !IsFirstDigitalSignature; }
            set { IsFirstDigitalSignature = !value; }
        }

        string _UserLogin;
        [DataMember]
        public string UserLogin
        {
            get
            {
                return _UserLogin;
            }

            set
            {
                if (_UserLogin != value)
                {
                    _UserLogin = value;
                    NotifyPropertyChanged("UserLogin");
                }
            }
        }

        string _PosMachineName;
        [DataMember]
        public string PosMachineName
        {
            get
            {
                return _PosMachineName;
            }

            set
            {
                if (_PosMachineName != value)
                {
                    _PosMachineName = value;
                    NotifyPropertyChanged("PosMachineName");
                }
            }
        }
    }
}
