/*
 * Holds a URI index with login and password credentials as a change-notifying object that
 * round-trips through JSON via Deserialize, Serialize and ToString. Only the DataMember properties
 * are written.
 */
using Brimera.Common;
using Newtonsoft.Json;
using System;

namespace Brimera.Objects
{
	[System.Runtime.Serialization.DataContract]
	public sealed class ArchiveServerUri : BaseObject
	{
		private Int32 _UriIndex;
		private String _Login;
		private String _Password;

		public static ArchiveServerUri Deserialize(String dataInJson)
		{
			if (!String.IsNullOrEmpty(dataInJson))
				return JsonConvert.DeserializeObject<ArchiveServerUri>(dataInJson);
			return new ArchiveServerUri();
		}

		public static String Serialize(ArchiveServerUri data)
		{
			return JsonConvert.SerializeObject(data);
		}

		/// <summary>
		/// Newtonsoft builds through this constructor and then sets only the members present in the
		/// JSON, so a document without UriIndex keeps 1, as does an empty input to Deserialize.
		/// </summary>
		public ArchiveServerUri()
		{
			_UriIndex = 1;
		}

		[System.Runtime.Serialization.DataMember]
		public Int32 UriIndex
		{
			get
			{
				return _UriIndex;
			}
			set
			{
				// Equal values return early so that no change notification fires.
				if (_UriIndex == value)
					return;
				_UriIndex = value;
				NotifyPropertyChanged("UriIndex");
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String Login
		{
			get
			{
				return _Login;
			}
			set
			{
				if (_Login != value)
				{
					_Login = value;
					NotifyPropertyChanged("Login");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String Password
		{
			get
			{
				return _Password;
			}
			set
			{
				if (_Password != value)
				{
					_Password = value;
					NotifyPropertyChanged("Password");
				}
			}
		}
		public override String ToString()
		{
			return Serialize(this);
		}
	}
}
