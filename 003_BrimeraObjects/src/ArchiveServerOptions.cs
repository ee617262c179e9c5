/*
 * Holds archive-server settings as a JSON-serializable object that raises change notifications.
 * Deserialize turns a JSON string into an instance, and ToString goes back through Serialize, so
 * one instance can round-trip through a single text field. Because the class carries DataContract,
 * Newtonsoft writes only the DataMember properties. The derived Recurrence and
 * TransferConfigDataFlags views are therefore rebuilt from RecurrenceValue and GetDataOptions and
 * never stored. Each setter raises a notification only when the value actually changes.
 */
using Brimera.Common;
using Newtonsoft.Json;
using System;

namespace Brimera.Objects
{
	[System.Runtime.Serialization.DataContract]
	public sealed class ArchiveServerOptions : BaseObject
	{
		private Boolean _AutoCheck;
		private Boolean _SendRealTimeData;
		private String _WebStatAccessToken;
		private Boolean _SendRealTimeDataToWebStat;
		private Boolean _SendSalesOrderAfterClose;
		private Int32 _RecurrenceValue;
		private Int32 _GetDataOptions;

		/// <summary>
		/// A null or empty string yields a fresh default instance rather than null; JSON text
		/// "null" still makes Newtonsoft return null, which callers must handle.
		/// </summary>
		public static ArchiveServerOptions Deserialize(String optionsInJson)
		{
			if (!String.IsNullOrEmpty(optionsInJson))
				return JsonConvert.DeserializeObject<ArchiveServerOptions>(optionsInJson);
			return new ArchiveServerOptions();
		}

		public static String Serialize(ArchiveServerOptions options)
		{
			return JsonConvert.SerializeObject(options);
		}

		public ArchiveServerOptions()
		{
		}

		[System.Runtime.Serialization.DataMember]
		public Boolean AutoCheck
		{
			get
			{
				return _AutoCheck;
			}
			set
			{
				if (_AutoCheck != value)
				{
					_AutoCheck = value;
					NotifyPropertyChanged("AutoCheck");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public Boolean SendRealTimeData
		{
			get
			{
				return _SendRealTimeData;
			}
			set
			{
				if (_SendRealTimeData != value)
				{
					_SendRealTimeData = value;
					NotifyPropertyChanged("SendRealTimeData");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String WebStatAccessToken
		{
			get
			{
				return _WebStatAccessToken;
			}
			set
			{
				if (_WebStatAccessToken != value)
				{
					_WebStatAccessToken = value;
					NotifyPropertyChanged("WebStatAccessToken");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public Boolean SendRealTimeDataToWebStat
		{
			get
			{
				return _SendRealTimeDataToWebStat;
			}
			set
			{
				if (_SendRealTimeDataToWebStat != value)
				{
					_SendRealTimeDataToWebStat = value;
					NotifyPropertyChanged("SendRealTimeDataToWebStat");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public Boolean SendSalesOrderAfterClose
		{
			get
			{
				return _SendSalesOrderAfterClose;
			}
			set
			{
				if (_SendSalesOrderAfterClose != value)
				{
					_SendSalesOrderAfterClose = value;
					NotifyPropertyChanged("SendSalesOrderAfterClose");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public Int32 RecurrenceValue
		{
			get
			{
				return _RecurrenceValue;
			}
			set
			{
				if (_RecurrenceValue != value)
				{
					_RecurrenceValue = value;
					NotifyPropertyChanged("RecurrenceValue");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public Int32 GetDataOptions
		{
			get
			{
				return _GetDataOptions;
			}
			set
			{
				if (_GetDataOptions != value)
				{
					_GetDataOptions = value;
					NotifyPropertyChanged("GetDataOptions");
				}
			}
		}

		/// <summary>
		/// Not a DataMember, so it is never serialized; it always reads through RecurrenceValue,
		/// which is the only stored form.
		/// </summary>
		public Recurrence Recurrence
		{
			get
			{
				return Recurrence.GetById(RecurrenceValue);
			}
			set
			{
				if (this.Recurrence != value)
				{
					// Assigning null stores Recurrence.None.Id, so a later read returns whatever
					// Recurrence.GetById gives for that id. Setting RecurrenceValue raises
					// "RecurrenceValue" before "Recurrence" is raised here.
					RecurrenceValue = (value == null) ? Recurrence.None.Id : value.Id;
					NotifyPropertyChanged("Recurrence");
				}
			}
		}

		/// <summary>
		/// Read-only cast of the stored integer, so flag combinations persist as plain numbers in
		/// JSON.
		/// </summary>
		public ETransferConfigDataFlag TransferConfigDataFlags
		{
			get
			{
				return (ETransferConfigDataFlag)GetDataOptions;
			}
		}

		/// <summary>
		/// Returns the JSON form, which the state manager writes back to storage.
		/// </summary>
		public override String ToString()
		{
			return Serialize(this);
		}
	}
}
