/*
 * Keeps two string arrays of report numbers in a JSON-serializable object with change
 * notifications. ReportNumbersToArchive stores composite keys built as
 * "reportNumber;cashDrawerCode" and edited only through the Add and Remove helpers. Each helper
 * copies the array, changes the copy and assigns a new array, so the setter raises a notification.
 * ReportNumbersToServer has no helpers and is set directly.
 */
using Brimera.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Objects
{
	[System.Runtime.Serialization.DataContract]
	public sealed class SharedWorkingData : BaseObject
	{
		/// <summary>
		/// Both arrays start null; the helpers treat null as empty.
		/// </summary>
		private String[] _ReportNumbersToServer;
		private String[] _ReportNumbersToArchive;

		public static SharedWorkingData Deserialize(String dataInJson)
		{
			if (!String.IsNullOrEmpty(dataInJson))
				return JsonConvert.DeserializeObject<SharedWorkingData>(dataInJson);
			return new SharedWorkingData();
		}

		public static String Serialize(SharedWorkingData data)
		{
			return JsonConvert.SerializeObject(data);
		}

		public SharedWorkingData()
		{
		}

		public override String ToString()
		{
			return Serialize(this);
		}

		[System.Runtime.Serialization.DataMember]
		public String[] ReportNumbersToServer
		{
			get
			{
				return _ReportNumbersToServer;
			}
			set
			{
				if (_ReportNumbersToServer != value)
				{
					_ReportNumbersToServer = value;
					NotifyPropertyChanged("ReportNumbersToServer");
				}
			}
		}

		/// <summary>
		/// Builds the same key as the add method, for example "12;C1" for ("12", "C1"); a key that
		/// is not present leaves the array as it is.
		/// </summary>
		public void RemoveReportNumberToArchive(String reportNumber, String cashDrawerCode)
		{
			List<String> l = null;
			if (ReportNumbersToArchive != null)
				l = new List<String>(ReportNumbersToArchive);
			else
				l = new List<String>();
			String s = String.Format("{0};{1}", reportNumber, cashDrawerCode);
			if (l.Contains(s))
			{
				l.Remove(s);
				ReportNumbersToArchive = l.ToArray();
			}
		}

		/// <summary>
		/// Appends to the end with no size limit. A key already present is skipped, so each report
		/// and drawer pair appears at most once.
		/// </summary>
		public void AddReportNumberToArchive(String reportNumber, String cashDrawerCode)
		{
			List<String> l = null;
			if (ReportNumbersToArchive != null)
				l = new List<String>(ReportNumbersToArchive);
			else
				l = new List<String>();
			String s = String.Format("{0};{1}", reportNumber, cashDrawerCode);
			if (!l.Contains(s))
			{
				l.Add(s);
				ReportNumbersToArchive = l.ToArray();
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String[] ReportNumbersToArchive
		{
			get
			{
				return _ReportNumbersToArchive;
			}
			set
			{
				if (_ReportNumbersToArchive != value)
				{
					_ReportNumbersToArchive = value;
					NotifyPropertyChanged("ReportNumbersToArchive");
				}
			}
		}
	}
}
