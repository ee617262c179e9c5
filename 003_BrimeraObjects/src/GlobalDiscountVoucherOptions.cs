/*
 * Holds the printed settings of a discount voucher: title, conditions text, currency symbol and a
 * validity window. It round-trips through JSON with change notifications on each setter.
 */
using Brimera.Common;
using Newtonsoft.Json;
using System;

namespace Brimera.Objects
{
	[System.Runtime.Serialization.DataContract]
	public class GlobalDiscountVoucherOptions : BaseObject
	{
		private String _CurrencySymbol;
		private String _Title;
		private String _Conditions;
		/// <summary>
		/// Non-nullable dates, so JSON always carries a value and there is no unset state.
		/// </summary>
		private DateTime _StartDate;
		private DateTime _EndDate;

		public static GlobalDiscountVoucherOptions Deserialize(String optionsInJson)
		{
			if (!String.IsNullOrEmpty(optionsInJson))
				return JsonConvert.DeserializeObject<GlobalDiscountVoucherOptions>(optionsInJson);
			return new GlobalDiscountVoucherOptions();
		}

		public static String Serialize(GlobalDiscountVoucherOptions options)
		{
			return JsonConvert.SerializeObject(options);
		}

		/// <summary>
		/// Defaults give a window from today to 90 days later; created on day D, EndDate is D+90.
		/// JSON that omits a date keeps the default computed at load time, not at save time.
		/// </summary>
		public GlobalDiscountVoucherOptions()
		{
			_Title = "BON DE REDUCTION";
			_CurrencySymbol = "Eur";
			_StartDate = DateTime.Now.Date;
			_EndDate = DateTime.Now.Date.AddDays(90);
			_Conditions = "SUR REMISE DE CE COUPON.\nOFFRE CUMULABLE A HAUTEUR DE 10 Eur PAR COMMANDE.\nAUCUN RENDU MONNAIE ACCORDE";
		}

		[System.Runtime.Serialization.DataMember]
		public String CurrencySymbol
		{
			get
			{
				return _CurrencySymbol;
			}
			set
			{
				if (_CurrencySymbol != value)
				{
					_CurrencySymbol = value;
					NotifyPropertyChanged("CurrencySymbol");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String Title
		{
			get
			{
				return _Title;
			}
			set
			{
				if (_Title != value)
				{
					_Title = value;
					NotifyPropertyChanged("Title");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String Conditions
		{
			get
			{
				return _Conditions;
			}
			set
			{
				if (_Conditions != value)
				{
					_Conditions = value;
					NotifyPropertyChanged("Conditions");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime StartDate
		{
			get
			{
				return _StartDate;
			}
			set
			{
				if (_StartDate != value)
				{
					_StartDate = value;
					NotifyPropertyChanged("StartDate");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime EndDate
		{
			get
			{
				return _EndDate;
			}
			set
			{
				if (_EndDate != value)
				{
					_EndDate = value;
					NotifyPropertyChanged("EndDate");
				}
			}
		}

		public override String ToString()
		{
			return Serialize(this);
		}
	}
}
