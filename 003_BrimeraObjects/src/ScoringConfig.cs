/*
 * Holds four optional yearly objectives for a scoring feature and moves them to and from JSON with
 * Newtonsoft.Json. Deserialize turns an empty or null string into a fresh instance with every
 * objective null, so callers always get an object back. Each property setter stores the value and
 * raises a change notification through the base class only when the value really differs. ToString
 * returns the same JSON as Serialize, so logging an instance shows its full content.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Brimera.Objects
{
	[DataContract]
	public class ScoringConfig : BaseObject
	{
		/// <summary>
		/// Null and "" both take the else branch; any other text is parsed by JsonConvert and fails
		/// as that library fails on malformed JSON.
		/// </summary>
		public static ScoringConfig Deserialize(string dataInJson)
		{
			if (!string.IsNullOrEmpty(dataInJson))
				return JsonConvert.DeserializeObject<ScoringConfig>(dataInJson);
			else
				return new ScoringConfig();
		}

		public ScoringConfig()
		{
		}


		/// <summary>
		/// Writes every public property, including nulls, as Newtonsoft.Json does by default.
		/// </summary>
		public static string Serialize(ScoringConfig options)
		{
			return JsonConvert.SerializeObject(options);
		}

		public override string ToString()
		{
			return Serialize(this);
		}

		private decimal? _TotalDueObjectivePerYear;
		[DataMember]
		public decimal? TotalDueObjectivePerYear
		{
			get { return _TotalDueObjectivePerYear; }
			set
			{
				// The lifted != on decimal? treats two nulls as equal, so setting null over null
				// raises nothing, while going from 5 to null does notify.
				if (_TotalDueObjectivePerYear != value)
				{
					_TotalDueObjectivePerYear = value;
					NotifyPropertyChanged("TotalDueObjectivePerYear");
				}
			}
		}

		private decimal? _GuestCountObjectivePerYear;
		[DataMember]
		public decimal? GuestCountObjectivePerYear
		{
			get { return _GuestCountObjectivePerYear; }
			set
			{
				if (_GuestCountObjectivePerYear != value)
				{
					_GuestCountObjectivePerYear = value;
					NotifyPropertyChanged("GuestCountObjectivePerYear");
				}
			}
		}

		private decimal? _SalesOrderCountObjectivePerYear;
		[DataMember]
		public decimal? SalesOrderCountObjectivePerYear
		{
			get { return _SalesOrderCountObjectivePerYear; }
			set
			{
				if (_SalesOrderCountObjectivePerYear != value)
				{
					_SalesOrderCountObjectivePerYear = value;
					NotifyPropertyChanged("SalesOrderCountObjectivePerYear");
				}
			}
		}

		private decimal? _SalesOrderSalesCountObjectivePerYear;
		[DataMember]
		public decimal? SalesOrderSalesCountObjectivePerYear
		{
			get { return _SalesOrderSalesCountObjectivePerYear; }
			set
			{
				if (_SalesOrderSalesCountObjectivePerYear != value)
				{
					_SalesOrderSalesCountObjectivePerYear = value;
					NotifyPropertyChanged("SalesOrderSalesCountObjectivePerYear");
				}
			}
		}
	}
}
