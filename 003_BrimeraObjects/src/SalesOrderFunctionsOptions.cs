/*
 * Holds eight string arrays, L1 to L4 and L1Map to L4Map, as a change-notifying object that
 * round-trips through JSON via Deserialize, Serialize and ToString. All of them start null and are
 * stored as JSON arrays.
 */
using System;
using Brimera.Common;
using Newtonsoft.Json;

namespace Brimera.Objects
{
	[System.Runtime.Serialization.DataContract]
	public class SalesOrderFunctionsOptions : BaseObject
	{
		/// <summary>
		/// All arrays stay null until assigned or deserialized, so readers must handle null.
		/// </summary>
		private String[] _L1;
		private String[] _L2;
		private String[] _L3;
		private String[] _L4;
		private String[] _L1Map;
		private String[] _L2Map;
		private String[] _L3Map;
		private String[] _L4Map;

		public static SalesOrderFunctionsOptions Deserialize(String optionsInJson)
		{
			if (!String.IsNullOrEmpty(optionsInJson))
				return JsonConvert.DeserializeObject<SalesOrderFunctionsOptions>(optionsInJson);
			return new SalesOrderFunctionsOptions();
		}

		public static String Serialize(SalesOrderFunctionsOptions options)
		{
			return JsonConvert.SerializeObject(options);
		}

		/// <summary>
		/// Leaves every array null; a default instance serializes these members as null.
		/// </summary>
		public SalesOrderFunctionsOptions()
		{
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L1
		{
			get
			{
				return _L1;
			}
			set
			{
				// The comparison is by reference, so assigning a new array with identical contents
				// still notifies, and changing elements in place notifies nothing. The same holds
				// for the other seven arrays.
				if (_L1 != value)
				{
					_L1 = value;
					NotifyPropertyChanged("L1");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L2
		{
			get
			{
				return _L2;
			}
			set
			{
				if (_L2 != value)
				{
					_L2 = value;
					NotifyPropertyChanged("L2");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L3
		{
			get
			{
				return _L3;
			}
			set
			{
				if (_L3 != value)
				{
					_L3 = value;
					NotifyPropertyChanged("L3");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L4
		{
			get
			{
				return _L4;
			}
			set
			{
				if (_L4 != value)
				{
					_L4 = value;
					NotifyPropertyChanged("L4");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L1Map
		{
			get
			{
				return _L1Map;
			}
			set
			{
				if (_L1Map != value)
				{
					_L1Map = value;
					NotifyPropertyChanged("L1Map");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L2Map
		{
			get
			{
				return _L2Map;
			}
			set
			{
				if (_L2Map != value)
				{
					_L2Map = value;
					NotifyPropertyChanged("L2Map");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L3Map
		{
			get
			{
				return _L3Map;
			}
			set
			{
				if (_L3Map != value)
				{
					_L3Map = value;
					NotifyPropertyChanged("L3Map");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] L4Map
		{
			get
			{
				return _L4Map;
			}
			set
			{
				if (_L4Map != value)
				{
					_L4Map = value;
					NotifyPropertyChanged("L4Map");
				}
			}
		}

		public override String ToString()
		{
			// This JSON is what the state manager writes to OpeConfig.
			return Serialize(this);
		}
	}
}
