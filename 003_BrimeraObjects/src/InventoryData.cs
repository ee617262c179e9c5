/*
 * Keeps a short list of inventory dates, newest first and capped at two entries, in a
 * JSON-serializable object. AddInventoryDate and RemoveInventoryDate each copy the current array
 * into a list, change it and assign a new array. The property setter therefore sees a new
 * reference and raises a change notification.
 */
using Brimera.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Objects
{
	[System.Runtime.Serialization.DataContract]
	public sealed class InventoryData : BaseObject
	{
		private DateTime[] _InventoryDates;

		public static InventoryData Deserialize(String dataInJson)
		{
			if (!String.IsNullOrEmpty(dataInJson))
				return JsonConvert.DeserializeObject<InventoryData>(dataInJson);
			return new InventoryData();
		}

		public static String Serialize(InventoryData data)
		{
			return JsonConvert.SerializeObject(data);
		}

		public InventoryData()
		{
			InventoryDates = new DateTime[] { };
		}

		public override String ToString()
		{
			return Serialize(this);
		}

		/// <summary>
		/// A date not in the list leaves the array and its notification untouched. A null array is
		/// treated as empty.
		/// </summary>
		public void RemoveInventoryDate(DateTime date)
		{
			List<DateTime> l = null;
			if (InventoryDates != null)
				l = new List<DateTime>(InventoryDates);
			else
				l = new List<DateTime>();
			if (l.Contains(date))
			{
				l.Remove(date);
				if (l.Count > 2)
					InventoryDates = l.Take(2).ToArray();
				else
					InventoryDates = l.ToArray();
			}
		}

		/// <summary>
		/// Inserts at the front and keeps the first two. With [B, A], adding C gives [C, B, A] and
		/// then [C, B]. A date already present is ignored without reordering.
		/// </summary>
		public void AddInventoryDate(DateTime date)
		{
			List<DateTime> l = null;
			if (InventoryDates != null)
				l = new List<DateTime>(InventoryDates);
			else
				l = new List<DateTime>();
			if (!l.Contains(date))
			{
				l.Insert(0, date);
				if (l.Count > 2)
					InventoryDates = l.Take(2).ToArray();
				else
					InventoryDates = l.ToArray();
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime[] InventoryDates
		{
			get
			{
				return _InventoryDates;
			}
			set
			{
				// Compared by reference, so only assigning a different array counts as a change.
				if (_InventoryDates != value)
				{
					_InventoryDates = value;
					NotifyPropertyChanged("InventoryDates");
				}
			}
		}
	}
}
