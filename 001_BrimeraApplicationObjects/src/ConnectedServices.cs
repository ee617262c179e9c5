/*
 * String constants naming connected services, with a lazily built list of external edition app
 * names. SystemConfig checks its AvailableConnectedServices list against CarreFactory, PadApi and
 * FidApi. A match needs the exact constant value, not the field name: for CarreFactory that value
 * is Atelier.
 */
using System.Collections.Generic;

namespace Brimera.ApplicationObjects
{
    public static class ConnectedServices
    {
        public const string PmsApaleo = "PmsApaleo";
        public const string NetResto = "NetResto";
        public const string KillBills = "KillBills";
        public const string ZenChef = "ZenChef";
        public const string MyLemonade = "MyLemonade";

        public const string FTPCloud = "FTPCloud";
        public const string Ftp1 = "FTP1";
        public const string Ftp2 = "FTP2";

        public const string BrimeraArchiveBackUp = "BrimeraArchiveBackUp";
        public const string BrimeraGiftCard = "BrimeraGiftCard";

        public const string CarreFactory = "Atelier";
        public const string CarreFactoryClient = "ClientAtelier";
        public const string CarreFidClient = "ClientCarreFid";

        public const string FidApi = "FidApi";
        public const string PadApi = "PadApi";

        public const string LittleBill = "LittleBill";

        #region ExternalEditionAppNames
        static List<string> S_ExternalEditionAppNames;
        public static List<string> ExternalEditionAppNames
        {
            get
            {
                // The list is created on first read, holding LittleBill. Every later read returns
                // that same instance, so an item any caller adds or removes is seen by all later
                // readers.
                if (S_ExternalEditionAppNames == null)
                {
                    S_ExternalEditionAppNames = new List<string>(new [] { LittleBill } );
                }

                return S_ExternalEditionAppNames;
            }
        }
        #endregion
    }
}
