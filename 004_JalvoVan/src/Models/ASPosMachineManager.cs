/*
 * Gives the app one static entry point for everything tied to this terminal: which POS machine it
 * is, its licence and extended-licence state, its preparation profile, its daily sales-order
 * numbering and its Web API credentials. Services are resolved once. The current machine and the
 * licence readers are cached on Appx.Instance. Persistent values such as the machine id, the
 * sales-order counter and the credentials live in the settings service. GetCurrent needs the
 * configuration object to be loaded before it can resolve the machine by id.
 */
using Brimera.Objects;
using JalvoVan.Services;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using Brimera.Security;
using System.Runtime.InteropServices;
using JalvoVan.Services.RequestProvider;
using Brimera.ApplicationObjects;

namespace JalvoVan.Models
{
    public static class ASPosMachineManager
    {
        /// <summary>
        /// Shared by every method; assigned only by the static constructor.
        /// </summary>
        static ISettingsService _SettingsService;
        static IPosMachineService _PosMachineService;
        static IRequestProvider _RequestProvider;

        /// <summary>
        /// Runs once, on first use of the class, so the locator must already hold these
        /// registrations; if a Resolve throws, every later access to the class fails with
        /// TypeInitializationException.
        /// </summary>
        static ASPosMachineManager()
        {
            _SettingsService = ViewModelLocator.Resolve<ISettingsService>();
            _PosMachineService = ViewModelLocator.Resolve<IPosMachineService>();
            _RequestProvider = ViewModelLocator.Resolve<IRequestProvider>();
        }

        /// <summary>
        /// Skips inactive machines and those of the TC_360_640 device type, which NewMachine gives
        /// to self-registering terminals. Returns an empty array, never null, while the reference
        /// data is missing.
        /// </summary>
        public static PosMachine[] GetServerPosMachines()
        {
            if (Appx.Instance != null && Appx.Instance.Ref != null && Appx.Instance.Ref.PosMachines != null)
                return Appx.Instance.Ref.PosMachines.Where(it => it.DeviceType != DeviceType.TC_360_640.Code && it.IsActive).ToArray();
            else
                return new PosMachine[0];
        }

        public static string GetMasterMachineName()
        {
            return _SettingsService.MasterMachineName;
        }

        /// <summary>
        /// A profile set on this device wins. Otherwise the order's sales location item is tried,
        /// then its sales type looked up by name. Returns an empty string when nothing matches,
        /// including for a null order.
        /// </summary>
        public static string GetPreparationProfilId(SalesOrder salesOrder)
        {
            if (!string.IsNullOrEmpty(_SettingsService.PreparationProfilId))
            {
                return _SettingsService.PreparationProfilId;
            }
            else
            {
                string value = string.Empty;

                if (salesOrder != null)
                {
                    if (salesOrder.SalesLocationItemId != null)
                    {
                        // SalesLocationItemId is nullable, so Value is read only after the null
                        // check above.
                        var salesLocationitem = Appx.Instance.Ref.SalesLocationItems.SalesLocationItemCache.GetInstance((salesOrder.SalesLocationItemId.Value));
                        if (salesLocationitem != null && !string.IsNullOrEmpty(salesLocationitem.ProfilId))
                            value = salesLocationitem.ProfilId;
                    }

                    if (string.IsNullOrEmpty(value))
                    {
                        var salesTypeItem = Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(salesOrder.SalesTypeName);
                        if (salesTypeItem != null && !string.IsNullOrEmpty(salesTypeItem.ProfilId))
                            value = salesTypeItem.ProfilId;
                    }
                }

                return value;
            }
        }

        public static string GetCashInCashDrawerCode()
        {
            return _SettingsService.CashInCashDrawerCode;
        }

        public static Task<string> PingAsync(string ip)
        {
            return _PosMachineService.PingAsync(ip);
        }

        public static PosMachine GetCurrent()
        {
            // Resolves lazily, and only when no machine is cached, an id is stored and the
            // configuration is loaded. Guid.Parse throws on a malformed stored id, and an id
            // absent from the reference list leaves the result null.
            if (Appx.Instance.CurrentPosMachine == null && !string.IsNullOrEmpty(_SettingsService.PosMachineId) && Appx.Instance.IsConfigObjectLoaded)
            {
                var currentId = Guid.Parse(_SettingsService.PosMachineId);
                Appx.Instance.CurrentPosMachine = Appx.Instance.Ref.PosMachines.Where(it => it.PosMachineId == (currentId)).FirstOrDefault();
                // Dropping the cached reader makes the next GetLicenceReader rebuild it from this
                // machine's key instead of a key read before the machine was known.
                Appx.Instance.LicenceReader = null;
            }

            return Appx.Instance.CurrentPosMachine;
        }

        /// <summary>
        /// Built once and cached on Appx.Instance. A device licence uses the key from settings;
        /// otherwise the current machine's key is used, or a null key when no machine is cached. It
        /// does not call GetCurrent, so a first call caches a null-key reader until GetCurrent sets
        /// the machine and clears it.
        /// </summary>
        public static LicenceReader GetLicenceReader()
        {
            if (Appx.Instance.LicenceReader == null)
            {
                if (_SettingsService.IsDeviceLicence)
                {
                    Appx.Instance.LicenceReader = new LicenceReader(_SettingsService.DeviceLicenceLey);
                }
                else
                {
                    if (Appx.Instance.CurrentPosMachine != null)
                    {
                        Appx.Instance.LicenceReader = new LicenceReader(Appx.Instance.CurrentPosMachine.LicenceKey);
                    }
                    else
                    {
                        Appx.Instance.LicenceReader = new LicenceReader(null);
                    }
                }
            }
            return Appx.Instance.LicenceReader;
        }

        /// <summary>
        /// Same caching for the extension key; nothing in this class ever clears it.
        /// </summary>
        public static LicenceReader GetExtendedLicenceReader()
        {
            if (Appx.Instance.LicenceReaderExtension == null)
            {
                if (Appx.Instance.CurrentPosMachine != null)
                {
                    Appx.Instance.LicenceReaderExtension = new LicenceReader(Appx.Instance.CurrentPosMachine.LicenceKeyExtension);
                }
                else
                {
                    Appx.Instance.LicenceReaderExtension = new LicenceReader(null);
                }
            }
            return Appx.Instance.LicenceReaderExtension;
        }

        /// <summary>
        /// A main licence with Duration zero or more sets no extended limit, so the result is
        /// DateTime.MaxValue. With no extension licence, the result is the business entity code
        /// date plus three years. With a matching service id, it is the extension's EndDate, or a
        /// fixed early date when its Duration is -1. A mismatched service id also gives that early
        /// date, so every version check fails.
        /// </summary>
        internal static DateTime GetExtendedLicenceEndDate()
        {
            LicenceReader licence = GetLicenceReader();

            if (licence.Duration >= 0)
                return DateTime.MaxValue;

            LicenceReader reader = GetExtendedLicenceReader();
            if (string.IsNullOrEmpty(reader.EncrytedLicence))
            {
                DateTime dt = GetBrimeraCodeDate();

                DateTime dt2 = dt.AddYears(3);

                return dt2;
            }
            else
            {
                // new Guid throws when settings hold no valid machine id.
                if (reader.IsValidServiceId(GetServiceId(new Guid(_SettingsService.PosMachineId))))
                {
                    DateTime dt = new DateTime(2003, 1, 1);
                    if (reader.Duration == -1)
                        dt = new DateTime(2003, 1, 1);
                    else
                        dt = reader.EndDate;

                    return dt;
                }
                else
                {
                    DateTime dt = new DateTime(2003, 1, 1);
                    return dt;
                }
            }
        }

        /// <summary>
        /// Characters 2 to 7 of the code are read as yyMMdd and given a 20 century prefix. A
        /// missing or short code falls back to the built-in code, and an unparsable date falls back
        /// to a fixed early date.
        /// </summary>
        internal static DateTime GetBrimeraCodeDate()
        {
            string brimeraCode = GetBrimeraCode();
            if (string.IsNullOrEmpty(brimeraCode) || brimeraCode.Length < 10)
            {
                brimeraCode = "AT040101.1.1.12345";
            }
            DateTime dt;
            if (!DateTime.TryParseExact("20" + brimeraCode.Substring(2, 6), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dt))
            {
                dt = new DateTime(2003, 1, 1);
            }
            return dt;
        }

        /// <summary>
        /// Empty until the configuration object is loaded, which sends GetBrimeraCodeDate to its
        /// fallback.
        /// </summary>
        private static string GetBrimeraCode()
        {
            var brimeraCode = string.Empty;
            if (Appx.Instance.IsConfigObjectLoaded)
            {
                brimeraCode = (Appx.Instance.Ref.DefaultBusinessEntity.BrimeraCode);
            }

            return brimeraCode;
        }

        /// <summary>
        /// Holds when the end date is on or after the version date; with no extended limit this is
        /// always true.
        /// </summary>
        internal static bool IsExtendedLicenceValid(DateTime versionDate)
        {
            DateTime endDate = GetExtendedLicenceEndDate();
            return endDate >= versionDate;
        }

        /// <summary>
        /// Reads the cache directly and does not call GetCurrent, so it can report System before
        /// the machine has been resolved.
        /// </summary>
        public static string GetCurrentPosMachineName()
        {
            if (Appx.Instance.CurrentPosMachine == null)
            {
                return "System";
            }
            return Appx.Instance.CurrentPosMachine.Name;
        }

        /// <summary>
        /// Takes the first two characters, the eleventh and twelfth, and the last four of the
        /// upper-case hyphenated GUID, eight in all; 0a1b2c3d-4e5f-6789-abcd-ef0123456789 gives
        /// 0AE56789.
        /// </summary>
        private static string GetServiceId(Guid posMachineId)
        {
            string id = posMachineId.ToString().ToUpper();
            return id.Substring(0, 2) + id.Substring(10, 2) + id.Substring(id.Length - 4, 4);
        }

        /// <summary>
        /// Builds an unsaved record with layout and cash drawer defaults. A device licence makes it
        /// inactive but already activated. CarrePAY is checked last, so it sets the machine back to
        /// active and not activated.
        /// </summary>
        public static PosMachine NewMachine(Guid posMachineId)
        {
            string defaultDeviceName = "TELECOMMANDE";
            bool defaultIsActive = true;
            bool isActivated = false;

            if (_SettingsService.IsDeviceLicence)
            {
                defaultDeviceName = "TELECOMMANDE_I";
                defaultIsActive = false;
                isActivated = true;
            }

            if (Appx.Instance.IsCarrePAY)
            {
                defaultDeviceName = "TELECOMMANDE_PAY";
                defaultIsActive = true;
                isActivated = false;
            }

            var result = new PosMachine
            {
                CashDrawerCode = "1",
                ServiceId = GetServiceId(posMachineId),
                PosMachineId = posMachineId,
                DeviceType = DeviceType.TC_360_640.Code,
                IsActive = defaultIsActive,
                DeviceName = defaultDeviceName,
                SystemConfiguration = default(ESystemConfiguration),
                PosMachineProfilId = (Guid.Empty),
                Height = 80,
                Width = 120,
                ImageSource = (null),
                Top = 10,
                Left = 10,
                LocalIp = null,
                IsActivated = isActivated,
                xModifiedDate = SystemConfig.ServerDateTimeNow
            };
            return result;
        }

        internal static string GetDefaultReceiptPrinter()
        {
            return _SettingsService.DefaultReceiptPrinterName;
        }

        /// <summary>
        /// The id is created on first run and kept in settings, so later registrations reuse it.
        /// Only a non-null server result replaces the current machine; a null result is returned
        /// unchanged.
        /// </summary>
        internal static async Task<PosMachine> RegisterAsync()
        {
            if (string.IsNullOrEmpty(_SettingsService.PosMachineId))
            {
                _SettingsService.PosMachineId = Guid.NewGuid().ToString();
            }

            var targetMachine = NewMachine(Guid.Parse(_SettingsService.PosMachineId));
            targetMachine = await _PosMachineService.RegisterPosMachineToServerAsync(targetMachine);
            if (targetMachine != null)
            {
                Appx.Instance.CurrentPosMachine = targetMachine;
            }

            return targetMachine;
        }

        /// <summary>
        /// Valid means the machine resolves and the licence has not run out. A licence with
        /// Duration -1 also needs the configuration code to match either stored code. While either
        /// stored code is still empty, any non-empty configuration code passes.
        /// </summary>
        internal static bool IsValid()
        {
            PosMachine machine = GetCurrent();

            if (machine == null)
                return false;

            if (GetLicenceReader().RemainingDays < 0)
                return false;

            if (GetLicenceReader().Duration == -1)
            {
                string brimeraCode = Appx.Instance.ConfigBrimeraCode;
                if (string.IsNullOrEmpty(brimeraCode))
                    return false;

                if (_SettingsService.BrimeraCode1 == brimeraCode || _SettingsService.BrimeraCode2 == brimeraCode)
                    return true;

                if (string.IsNullOrEmpty(_SettingsService.BrimeraCode1) || string.IsNullOrEmpty(_SettingsService.BrimeraCode2))
                {
                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the index read before the increment, so successive calls on one day get consecutive
        /// numbers. The LIM type gives up to four login characters plus the index: login ADMIN01 at
        /// index 7 gives ADMI7. Without a user, the machine index is used instead. Other types give
        /// machine index, a dash and the index, e.g. 3-7.
        /// </summary>
        public static string ComputeDefaultSalesOrderName(SalesType salesType)
        {
            string name = string.Empty;
            if (salesType.SalesTypeId == SalesType.LIM_Id)
            {
                string login = ASUserManager.CurrentUser == null ? ASPosMachineManager.GetCurrent().PosMachineIndex.ToString() : ASUserManager.CurrentUser.Login;
                name = string.Format("{0}{1}", login.Length > 4?login.Substring(0, 4):login, GetCurrentSalesOrderIndex());
            }
            else
            {
                name = string.Format("{0}-{1}", GetCurrent().PosMachineIndex, GetCurrentSalesOrderIndex());
            }

            GenerateNewSalesOrderIndex();

            return name;
        }

        /// <summary>
        /// Adds one to the stored counter without checking for a day change.
        /// </summary>
        public static int GenerateNewSalesOrderIndex()
        {
            int index = _SettingsService.SalesOrderIndex + 1;
            _SettingsService.SalesOrderIndex = index;
            return index;
        }

        public static int GetCurrentSalesOrderIndex()
        {
            // Shifting back five hours moves the rollover to 05:00 local time: at 03:00 on the
            // 12th it still counts as day 11. A new day restarts the counter at 1. Only the day of
            // the month is stored and compared.
            DateTime now = DateTime.Now.AddHours(-5);
            if (_SettingsService.ResetSalesOrderIndexDay != now.Day)
            {
                _SettingsService.SalesOrderIndex = 1;
                _SettingsService.ResetSalesOrderIndexDay = now.Day;
                return 1;
            }
            else
            {
                return _SettingsService.SalesOrderIndex;
            }
        }

        /// <summary>
        /// Copies the credentials from the loaded configuration into settings and keeps the stored
        /// POS id when the configuration has none. It then rebuilds the HTTP clients. Before the
        /// configuration loads, it changes nothing and returns false.
        /// </summary>
        public static bool RefreshWebApiClientCredentials()
        {
            if (Appx.Instance.IsConfigObjectLoaded)
            {
                CarreWebApiClientCredentialsSystemConfigurationStateManager mgr = ASPrimarySystemConfigurationStateManager.GetCarreWebApiClientCredentialsManager();
                if (Appx.Instance.ConfigPosId != null) _SettingsService.WebApiPosId = Appx.Instance.ConfigPosId;
                _SettingsService.WebApiUser = mgr.Config.User;
                _SettingsService.WebApiPassword = mgr.Config.Password;
                _SettingsService.WebApiSvrIndex = mgr.Config.SvrIndex;
                // A blank user or password turns the Web API off; nothing here turns it back on.
                if (string.IsNullOrWhiteSpace(_SettingsService.WebApiUser) || string.IsNullOrWhiteSpace(_SettingsService.WebApiPassword))
                    _SettingsService.UseWebApi = false;
                _RequestProvider.RefreshHttpClients();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Two-digit day of month then two-digit local hour, e.g. 0914 at 14:xx on the 9th, so the
        /// code changes every hour.
        /// </summary>
        internal static string GetSysAdminCode()
        {
            return System.DateTime.Now.ToString("ddHH");
        }

        internal static string GetDefaultMachineName()
        {
            return GetCurrentPosMachineName();
        }
    }
}
