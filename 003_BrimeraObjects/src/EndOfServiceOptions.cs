/*
 * Holds end-of-service settings: a check mode, actions to run before and after a close, and
 * several closing and export dates, all stored as JSON strings and nullable dates. The
 * string-valued members are the persisted form. CheckMode, ActionBeforeCloseCondition,
 * AfterZCloseAction and AutoZCloseFrequency are read-only lookups rebuilt from those strings on
 * each read and never serialized. Setters of the backing strings raise notifications for both the
 * string and its derived view. The Init methods fill only missing close dates with the next
 * upcoming instant at 04:00 local time.
 */
using Brimera.Common;
using Newtonsoft.Json;
using System;

namespace Brimera.Objects
{
	[System.Runtime.Serialization.DataContract]
	public class EndOfServiceOptions : BaseObject
	{
		/// <summary>
		/// Persisted values for ActionAfterClose; the constructor defaults to Disconnect.
		/// </summary>
		public const String ActionAfterClose_GoBackward = "ActionAfterClose_GoBackward";
		public const String ActionAfterClose_Disconnect = "ActionAfterClose_Disconnect";
		public const String ActionAfterClose_Shutdown = "ActionAfterClose_Shutdown";
		public const String ActionAfterClose_CloseExe = "ActionAfterClose_CloseExe";
		public const String ActionAfterClose_RestartExe = "ActionAfterClose_RestartExe";
		public const String ActionAfterClose_Restart = "ActionAfterClose_Restart";

		/// <summary>
		/// Persisted values for ActionBeforeClose; no default is set, so it starts null.
		/// </summary>
		public const String ActionBeforeClose_WarnPendingSalesOrders = "ActionBeforeClose_WarnPendingSalesOrders";
		public const String ActionBeforeClose_IgnorePendingSalesOrders = "ActionBeforeClose_IgnorePendingSalesOrders";
		public const String ActionBeforeClose_ErrorPendingSalesOrders = "ActionBeforeClose_ErrorPendingSalesOrders";

		private String _Mode;
		private DateTime? _PeriodBeginDate;
		private String _ActionBeforeClose;
		private String _ActionAfterClose;
		private DateTime? _CloseDayDate;
		private String _AutoZCloseFrequencyValue;
		private DateTime? _AutoZCloseDateTime;
		private DateTime? _CloseMonthDate;
		private DateTime? _CloseFinancialPeriodDate;
		private DateTime? _SendAccountingExport1MonthDate;
		private DateTime? _SendAccountingExport2MonthDate;

		public static EndOfServiceOptions Deserialize(String optionsInJson)
		{
			if (!String.IsNullOrEmpty(optionsInJson))
				return JsonConvert.DeserializeObject<EndOfServiceOptions>(optionsInJson);
			return new EndOfServiceOptions();
		}

		public static String Serialize(EndOfServiceOptions options)
		{
			return JsonConvert.SerializeObject(options);
		}

		/// <summary>
		/// Defaults also apply to members missing from deserialized JSON, because Newtonsoft runs
		/// this constructor first.
		/// </summary>
		public EndOfServiceOptions()
		{
			_Mode = CheckMode.Nothing.Mode;
			_ActionAfterClose = ActionAfterClose_Disconnect;
		}

		[System.Runtime.Serialization.DataMember]
		public String Mode
		{
			get
			{
				return _Mode;
			}
			set
			{
				if (_Mode != value)
				{
					_Mode = value;
					NotifyPropertyChanged("Mode");
					// Raised too because CheckMode is computed from _Mode and has no setter of its
					// own.
					NotifyPropertyChanged("CheckMode");
				}
			}
		}

		/// <summary>
		/// Recomputed on every read; not stored.
		/// </summary>
		public CheckMode CheckMode
		{
			get
			{
				return CheckMode.GetByMode(_Mode);
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime? PeriodBeginDate
		{
			get
			{
				return _PeriodBeginDate;
			}
			set
			{
				if (_PeriodBeginDate != value)
				{
					_PeriodBeginDate = value;
					NotifyPropertyChanged("PeriodBeginDate");
				}
			}
		}

		/// <summary>
		/// Produces the JSON that the state manager stores in OpeConfig.
		/// </summary>
		public override String ToString()
		{
			return EndOfServiceOptions.Serialize(this);
		}

		[System.Runtime.Serialization.DataMember]
		public String ActionBeforeClose
		{
			get
			{
				return _ActionBeforeClose;
			}
			set
			{
				if (_ActionBeforeClose != value)
				{
					_ActionBeforeClose = value;
					NotifyPropertyChanged("ActionBeforeClose");
					// Raised too so that bindings on the derived condition refresh along with the
					// string.
					NotifyPropertyChanged("ActionBeforeCloseCondition");
				}
			}
		}

		public ActionBeforeCloseCondition ActionBeforeCloseCondition
		{
			get
			{
				// The result depends on how GetByCondition handles a null string, which is the
				// initial state here.
				return ActionBeforeCloseCondition.GetByCondition(_ActionBeforeClose);
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String ActionAfterClose
		{
			get
			{
				return _ActionAfterClose;
			}
			set
			{
				if (_ActionAfterClose != value)
				{
					_ActionAfterClose = value;
					NotifyPropertyChanged("ActionAfterClose");
					// The derived AfterZCloseAction is computed from this string, so its
					// notification is raised here as well.
					NotifyPropertyChanged("AfterZCloseAction");
				}
			}
		}

		public AfterZCloseAction AfterZCloseAction
		{
			get
			{
				return AfterZCloseAction.GetByAction(_ActionAfterClose);
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime? CloseDayDate
		{
			get
			{
				return _CloseDayDate;
			}
			set
			{
				if (_CloseDayDate != value)
				{
					_CloseDayDate = value;
					NotifyPropertyChanged("CloseDayDate");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public String AutoZCloseFrequencyValue
		{
			get
			{
				return _AutoZCloseFrequencyValue;
			}
			set
			{
				if (_AutoZCloseFrequencyValue != value)
				{
					_AutoZCloseFrequencyValue = value;
					NotifyPropertyChanged("AutoZCloseFrequencyValue");
					// The frequency object is derived from this string; both names are notified.
					NotifyPropertyChanged("AutoZCloseFrequency");
				}
			}
		}

		public AutoZCloseFrequency AutoZCloseFrequency
		{
			get
			{
				return Brimera.Objects.AutoZCloseFrequency.GetByValue(_AutoZCloseFrequencyValue);
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime? AutoZCloseDateTime
		{
			get
			{
				return _AutoZCloseDateTime;
			}
			set
			{
				if (_AutoZCloseDateTime != value)
				{
					_AutoZCloseDateTime = value;
					NotifyPropertyChanged("AutoZCloseDateTime");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime? CloseMonthDate
		{
			get
			{
				return _CloseMonthDate;
			}
			set
			{
				if (_CloseMonthDate != value)
				{
					_CloseMonthDate = value;
					NotifyPropertyChanged("CloseMonthDate");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime? CloseFinancialPeriodDate
		{
			get
			{
				return _CloseFinancialPeriodDate;
			}
			set
			{
				if (_CloseFinancialPeriodDate != value)
				{
					_CloseFinancialPeriodDate = value;
					NotifyPropertyChanged("CloseFinancialPeriodDate");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime? SendAccountingExport1MonthDate
		{
			get
			{
				return _SendAccountingExport1MonthDate;
			}
			set
			{
				if (_SendAccountingExport1MonthDate != value)
				{
					_SendAccountingExport1MonthDate = value;
					NotifyPropertyChanged("SendAccountingExport1MonthDate");
				}
			}
		}

		[System.Runtime.Serialization.DataMember]
		public DateTime? SendAccountingExport2MonthDate
		{
			get
			{
				return _SendAccountingExport2MonthDate;
			}
			set
			{
				if (_SendAccountingExport2MonthDate != value)
				{
					_SendAccountingExport2MonthDate = value;
					NotifyPropertyChanged("SendAccountingExport2MonthDate");
				}
			}
		}

		/// <summary>
		/// Runs all three fillers; any date that is already set is left untouched, even one in the
		/// past.
		/// </summary>
		public void InitCloseDates()
		{
			InitCloseDayDate();
			InitCloseMonthDate();
			InitCloseFinancialPeriodDate();
		}

		/// <summary>
		/// With CloseDayDate null at 10:00, today 04:00 is already past, so the result is tomorrow
		/// 04:00. At 03:00 it stays today 04:00. Reassigning an unchanged value raises no
		/// notification.
		/// </summary>
		public void InitCloseDayDate()
		{
			DateTime? closeDayDate = CloseDayDate;
			if (closeDayDate == null)
			{
				closeDayDate = DateTime.Now.Date.AddHours(4);
				if (closeDayDate.Value < DateTime.Now)
					closeDayDate = closeDayDate.Value.AddDays(1);
			}
			CloseDayDate = closeDayDate;
		}

		/// <summary>
		/// Takes the value MonthObject.GetMonthDateTime gives for the current year and month, adds
		/// four hours, and moves one month ahead if that instant has passed.
		/// </summary>
		public void InitCloseMonthDate()
		{
			DateTime? closeMonthDate = CloseMonthDate;
			if (closeMonthDate == null)
			{
				closeMonthDate = MonthObject.GetMonthDateTime(DateTime.Now.Year, DateTime.Now.Month).AddHours(4);
				if (closeMonthDate.Value < DateTime.Now)
					closeMonthDate = closeMonthDate.Value.AddMonths(1);
			}
			CloseMonthDate = closeMonthDate;
		}

		/// <summary>
		/// Uses month 1 of the current year plus four hours; if that is already past, it moves one
		/// year ahead.
		/// </summary>
		public void InitCloseFinancialPeriodDate()
		{
			DateTime? closeFinancialPeriodDate = CloseFinancialPeriodDate;
			if (closeFinancialPeriodDate == null)
			{
				closeFinancialPeriodDate = MonthObject.GetMonthDateTime(DateTime.Now.Year, 1).AddHours(4);
				if (closeFinancialPeriodDate.Value < DateTime.Now)
					closeFinancialPeriodDate = closeFinancialPeriodDate.Value.AddYears(1);
			}
			CloseFinancialPeriodDate = closeFinancialPeriodDate;
		}
	}
}
