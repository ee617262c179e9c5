/*
 * Holds an executable path and its argument string, and converts them to and from JSON with
 * Json.NET; ToString returns that JSON.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
	[DataContract()]
	public class RemoteHelperExecutable : BaseObject
	{
		/// <summary>
		/// A null or empty input never reaches the JSON parser; it yields a fresh instance with an
		/// empty path and argument.
		/// </summary>
		public static RemoteHelperExecutable Deserialize(string dataInJson)
		{
			if (!string.IsNullOrEmpty(dataInJson))
				return JsonConvert.DeserializeObject<RemoteHelperExecutable>(dataInJson);
			else
				return new RemoteHelperExecutable();
		}

		public static string Serialize(RemoteHelperExecutable config)
		{
			return JsonConvert.SerializeObject(config);
		}

		/// <summary>
		/// Starting both fields as empty strings means a new instance serializes with "" rather
		/// than null values.
		/// </summary>
		public RemoteHelperExecutable()
		{
			_ExecutablePath = string.Empty;
			_ExecutableArg = string.Empty;
		}

		public override string ToString()
		{
			return Serialize(this);
		}

		#region Propriétés

		private string _ExecutablePath;
		[DataMember()]
		public string ExecutablePath
		{
			get { return _ExecutablePath; }
			set
			{
				if (_ExecutablePath != value)
				{
					_ExecutablePath = value;
					NotifyPropertyChanged("ExecutablePath");
				}
			}
		}

		private string _ExecutableArg;
		[DataMember()]
		public string ExecutableArg
		{
			get { return _ExecutableArg; }
			set
			{
				if (_ExecutableArg != value)
				{
					_ExecutableArg = value;
					NotifyPropertyChanged("ExecutableArg");
				}
			}
		}
		#endregion
	}
}
