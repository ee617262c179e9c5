/*
 * Keeps a running accounting ledger as one calendar-day entry per date from an initial balance
 * date onward, and serialises it to JSON with Json.NET. Init sets the starting values, then builds
 * every month from the start month through the current month, creating each missing day linked to
 * the day before it. Later synchronisation walks a date range and hands an export result to each
 * existing day, collecting the days that report a change. Every day keeps a back-reference to this
 * object and a link to its predecessor. Lookups ignore any day dated before InitDate.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class BusinessData : BaseObject
    {
        /// <summary>
        /// A null or empty string gives a new instance with the constructor's defaults instead of
        /// going through the JSON parser.
        /// </summary>
        public static BusinessData Deserialize(string dataString)
        {
            if (!string.IsNullOrEmpty(dataString))
            {
                var r = JsonConvert.DeserializeObject<BusinessData>(dataString);
                return r;
            }
            else
                return new BusinessData();
        }

        public static string Serialize(BusinessData businessData)
        {
            return JsonConvert.SerializeObject(businessData);
        }

        bool _DisplayCashInCashControl;
        /// <summary>
        ///   Affiche l'espèce enregistré sur  le relevé de caisse transactions en espèces
        /// </summary>
        [DataMember]
        public bool DisplayCashInCashControl
        {
            get { return _DisplayCashInCashControl; }
            set
            {
                if (_DisplayCashInCashControl != value)
                {
                    _DisplayCashInCashControl = value;
                    NotifyPropertyChanged("DisplayCashInCashControl");
                }
            }
        }

        DateTime _xModifiedDate;
        /// <summary>
        ///   Date de dernière modification
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate
        {
            get
            {
                return _xModifiedDate;
            }
            set
            {
                if (_xModifiedDate != value)
                {
                    _xModifiedDate = value;
                    NotifyPropertyChanged("xModifiedDate");
                }
            }
        }

        DateTime _LastDaySyncDate;
        /// <summary>
        ///   Date de dernière synchronisation au niveau day (le premier jour du mois)
        /// </summary>
        [DataMember]
        public DateTime LastDaySyncDate
        {
            get
            {
                return _LastDaySyncDate;
            }
            set
            {
                if (_LastDaySyncDate != value)
                {
                    _LastDaySyncDate = value;
                    NotifyPropertyChanged("LastDaySyncDate");
                }
            }
        }

        DateTime _LastxModifiedSyncDate;
        /// <summary>
        ///   Date de dernière modification synchronisée
        /// </summary>
        [DataMember]
        public DateTime LastxModifiedSyncDate
        {
            get
            {
                return _LastxModifiedSyncDate;
            }
            set
            {
                if (_LastxModifiedSyncDate != value)
                {
                    _LastxModifiedSyncDate = value;
                    NotifyPropertyChanged("LastxModifiedSyncDate");
                }
            }
        }

        /// <summary>
        ///   Montant du solde initial
        /// </summary>
        [DataMember]
        public decimal InitBalance { get; private set; }

        /// <summary>
        ///   Code Brimera
        /// </summary>
        [DataMember]
        public string BrimeraCode { get; set; }

        DateTime _InitDate;
        /// <summary>
        ///   Date du solde initial
        /// </summary>
        [DataMember]
        public DateTime InitDate
        {
            get { return _InitDate; }
            // Unlike the other setters, this one notifies even when the value is unchanged.
            private set 
            { 
                _InitDate = value;
                NotifyPropertyChanged("InitDate");
            }
        }

        List<NameValueLine> _InitValues;
        /// <summary>
        ///   Le détail des montants
        /// </summary>
        [DataMember]
        public List<NameValueLine> InitValues
        {
            // The list is created on demand, so reading never yields null, even after null has
            // been assigned.
            get
            {
                if (_InitValues == null)
                    _InitValues = new List<NameValueLine>();

                return _InitValues;
            }
            set { _InitValues = value; }
        }

        List<BusinessDataDay> _BusinessDataDays;
        /// <summary>
        ///   Les journées de données de la comptabilité
        /// </summary>
        [DataMember]
        public List<BusinessDataDay> BusinessDataDays
        {
            get
            {
                if (_BusinessDataDays == null)
                    _BusinessDataDays = new List<BusinessDataDay>();

                return _BusinessDataDays;
            }
            set { _BusinessDataDays = value; }
        }

        /// <summary>
        /// InitDate and both sync dates start at midnight today. xModifiedDate is set through its
        /// property, so it raises a notification, while the other fields are written directly and
        /// raise none.
        /// </summary>
        public BusinessData()
        {
            _InitDate = DateTime.Now.Date;

            _DisplayCashInCashControl = true;
            xModifiedDate = DateTime.Now;
            _LastxModifiedSyncDate = DateTime.Now.Date;
            _LastDaySyncDate = DateTime.Now.Date;

        }

        /// <summary>
        /// Must be given a non-null sequence. It replaces all existing days, so any earlier day
        /// data is lost.
        /// </summary>
        public void Init(IEnumerable<NameValueLine> initValues, DateTime initDate)
        {
            InitDate = initDate;

            // Lines with a zero value are dropped. The balance is the sum of the lines that
            // remain, or 0 if none remain.
            InitValues = new List<NameValueLine>(initValues.Where(it => it.Value != 0));
            InitBalance = InitValues.Select(it => it.Value).DefaultIfEmpty(0).Sum();

            // Both sync markers move back to the first of the init month. With an init date on the
            // 15th, days 1 to 14 of that month are still built, but GetDay and GetDays never
            // return them.
            DateTime date = new DateTime(initDate.Year, initDate.Month, 1);
            LastDaySyncDate = date;
            LastxModifiedSyncDate = date;

            BusinessDataDays.Clear();

            var lastDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            // Builds one month at a time, up to and including the current month, so a start in the
            // current month builds only that month.
            while (date <= lastDate)
            {
                BuildMonth(date.Year, date.Month, null);
                date = date.AddMonths(1);
            }

            ComputeAllRecursiveData();
        }

        public void ComputeAllRecursiveData()
        {
            DateTime now = DateTime.Now.Date;

            // Reads BalancesByType on every day, in list order, and discards each result.
            foreach (var item in BusinessDataDays)
            {
                var _ = item.BalancesByType;
            }


        }

        public void ReOrderDays()
        {
            var orderedDays = BusinessDataDays.OrderBy(it => it.Date).ToList();

            // Only the relationships are rebuilt. The earliest day keeps whatever previous link it
            // already had.
            for (int i = orderedDays.Count - 1; i >= 0; i--)
            {
                if (i > 0)
                    orderedDays[i].PreviousBusinessDataDay = orderedDays[i - 1];
                orderedDays[i].BusinessData = this;
            }

            BusinessDataDays = orderedDays;
        }

        public IEnumerable<BusinessDataDay> BuildMonth(int year, int month, ExportLineDataResult dataResult)
        {
            List<BusinessDataDay> result = new List<BusinessDataDay>();

            var days = DateTime.DaysInMonth(year, month);
            var beginDate = new DateTime(year, month, 1);
            var previousDate = beginDate.AddDays(-1);

            // Finds the last day of the prior month. This is null for the init month, because that
            // day falls before InitDate, so the month's first new day gets no predecessor.
            var previousBusinessDataDay = GetDay(previousDate);

            for (int today = 1; today <= days; today++)
            {
                var date = new DateTime(year, month, today);
                // A day that already exists is reused as it is, and its previous link is left
                // untouched. Only missing days are created and chained.
                var day = BusinessDataDays.Where(it => it.Date == date).FirstOrDefault();

                if (day == null)
                {
                    day = AddDay(date, previousBusinessDataDay);
                }

                result.Add(day);
                if (dataResult != null)
                {
                    day.SyncResult(dataResult);
                }

                // The next new day is linked to this one, whether it was found or created, which
                // keeps the chain running without a gap across the month.
                previousBusinessDataDay = day;
            }

            return result;
        }

        /// <summary>
        ///   Synchronise les jours
        /// </summary>
        /// <param name="dataResult"></param>
        /// <returns></returns>
        public List<BusinessDataDay> SyncResults(ExportLineDataResult dataResult)
        {
            // The end date is excluded. A result running from the 1st to the 3rd syncs the 1st and
            // 2nd only. Because the test comes after the body, the begin date is still processed
            // once even when it is not before the end date.
            DateTime lastDateToSet = dataResult.EndDate;
            DateTime currentDateToSet = dataResult.BeginDate;
            List<BusinessDataDay> syncedBusinessDataDays = new List<BusinessDataDay>();
            do
            {
                var businessDataDay = GetDay(currentDateToSet);

                if (businessDataDay != null)
                {
                    // Only days whose SyncResult returns true are returned. Dates with no day
                    // entry, or dates before InitDate, are skipped.
                    if (businessDataDay.SyncResult(dataResult))
                        syncedBusinessDataDays.Add(businessDataDay);
                }

                currentDateToSet = currentDateToSet.AddDays(1);


            } while (currentDateToSet < lastDateToSet);

            return syncedBusinessDataDays;
        }

        private BusinessDataDay AddDay(DateTime date, BusinessDataDay previousBusinessDataDay)
        {

            BusinessDataDay day = new BusinessDataDay();
            day.Date = date;
            day.BusinessData = this;
            day.PreviousBusinessDataDay = previousBusinessDataDay;

            // The day is appended at the end, so the list stays in date order only when days are
            // added chronologically. ReOrderDays sorts it again.
            BusinessDataDays.Add(day);

            return day;
        }

        public BusinessDataDay GetDay(DateTime date)
        {
            // Uses exact DateTime equality, so a date that includes a time of day matches no day.
            if (date >= InitDate)
            {
                var day = BusinessDataDays.Where(it => it.Date == date).FirstOrDefault();

                return day;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Covers the half-open range from the 1st of the month up to the 1st of the next month,
        /// further limited to days on or after InitDate.
        /// </summary>
        public IEnumerable<BusinessDataDay> GetDays(int year, int month)
        {
            DateTime startDate = new DateTime(year, month, 1);
            DateTime endDate = startDate.AddMonths(1);

            var days = BusinessDataDays.Where(it => it.Date >= startDate
                && it.Date < endDate && it.Date >= InitDate).ToList();

            return days;
        }

        /// <summary>
        /// The end date is excluded here too, as in SyncResults.
        /// </summary>
        public IEnumerable<BusinessDataDay> GetDays(DateTime beginDate, DateTime endDate)
        {
            var days = BusinessDataDays.Where(it => it.Date >= beginDate
                && it.Date < endDate && it.Date >= InitDate).ToList();

            return days;
        }

        /// <summary>
        ///   Recalcule les jours postérieurs à la date du jour
        /// </summary>
        public void RefreshNextBusinessDataDays() 
        {
            DateTime now = DateTime.Now.Date;

            foreach (var item in BusinessDataDays)
            {
                // Days dated today or earlier are left alone. Only days strictly after today are
                // passed a null result.
                if (item.Date > now)
                {
                    item.SyncResult(null);
                }
            }
        }
    }
}
