/*
 * Process-wide settings held as mutable static fields and properties that any code can read or
 * change; nothing here loads or saves them. Two values are derived. PostWebData is gated by
 * IsWebEnabled, and assigning AvailableConnectedServices recomputes three service flags from
 * ConnectedServices names. ServerDateTimeNow shifts the local clock by ServerDateOffset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimera.ApplicationObjects
{
    public static class SystemConfig
    {
        public static DateTime? LastCheckCloudMessage = null;
        public static TimeSpan ServerDateOffset = new TimeSpan();

        public static bool IsDevMode = false;
        public static bool IsTraceMode = false;

        public static bool IsWebEnabled = true;
        public static bool IsScaleProfil = false;
        public static bool IsManualWeightForScale = false;
        public static bool UsePreparationScreenPrinter = false;

        static bool _PostWebData = false;
        public static bool PostWebData
        {
            // This is true only when both IsWebEnabled and the stored value are true. Setting it
            // true while web is disabled still stores true, so it takes effect as soon as
            // IsWebEnabled becomes true.
            get { return IsWebEnabled && _PostWebData; }
            set { _PostWebData = value; }
        }

        public static DateTime OriginDate = new DateTime(2000, 1, 1);

        public static int PreparationScreenPrinterAutoArchiveOrderDocumentTriggerCount { get; set; } = 240;
        public static int PreparationScreenPrinterAutoArchiveClaimDocumentTriggerCount { get; set; } = 320;

        public static string MachineName = null;
        public static string CurrencySymbol = "EUR";
        public static string SetElementDetailSymbol = "(M)";
        public static bool IsBrimeraCarreCloud = false;

        public static string HmacKey = "HMAC_KEY_PLACEHOLDER";

        static List<string> S_AvailableConnectedServices = new List<string>();
        public static List<string> AvailableConnectedServices
        {
            get => S_AvailableConnectedServices;
            // Each assignment recomputes IsCarreFactoryEnabled, IsPadApiEnabled and
            // IsFidApiEnabled by exact string match. Assigning null stores null and leaves the
            // three flags unchanged. Adding to the list afterwards does not update them, and the
            // flags are public fields that can also be set directly.
            set
            {
                S_AvailableConnectedServices = value;

                if (S_AvailableConnectedServices != null)
                {
                    IsCarreFactoryEnabled = S_AvailableConnectedServices.Contains(ConnectedServices.CarreFactory);

                    IsPadApiEnabled = S_AvailableConnectedServices.Contains(ConnectedServices.PadApi);
                    IsFidApiEnabled = S_AvailableConnectedServices.Contains(ConnectedServices.FidApi);
                }
            }
        }

        public static double? PrimaryScreenHeight = null;
        public static double? PrimaryScreenWidth = null;
        public static int MaxSalesOrderRangeCount = 999;
        public static double MaxSalesOrderDetailQty = 10000.0;
        public static double MinSalesOrderDetailQty = -10000.0;
        public static bool IsPosMachineSuspended { get; set; }

        public static bool SuppressDbSeed = false;

        public static bool IsCarreFactoryEnabled = false;
        public static bool IsPadApiEnabled = false;
        public static bool IsFidApiEnabled = false;

        public static bool IsLicenseUltimate = false;
        public static bool IsLicensePro = false;
        public static bool IsLicenseLite = false;
        public static int LicenceMaxVersion = 4;

        /// <summary>
        /// Returns local time shifted by ServerDateOffset. With an offset of 00:02:00 and a local
        /// time of 10:00:00, it returns 10:02:00. The default zero offset gives plain local time.
        /// </summary>
        public static DateTime ServerDateTimeNow
        {
            get
            {
                return DateTime.Now.Add(ServerDateOffset);
            }
        }

        public static double? OriginalAppScreenHeight = null;
        public static double? OriginalAppScreenWidth = null;

        public static EBusinessProfil BusinessProfil = EBusinessProfil.Boulangerie;
    }
}
