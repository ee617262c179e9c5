/*
 * Defines a fixed set of cash-in modes as shared static instances and resolves them by numeric id
 * or by name. Both lookups scan a list of the three instances that is built on first use, and fall
 * back to NORMAL when nothing matches.
 */
using System.Collections.Generic;

namespace Brimera.Objects
{
    public class CashInMode
    {
        public static CashInMode NORMAL = new CashInMode() { Id = 0, Name = "NORMAL" };
        public static CashInMode LIMO = new CashInMode() { Id = 1, Name = "LIMONADE" };
        public static CashInMode PerUser = new CashInMode() { Id = 2, Name = "PAR UTILISATEUR" };

        /// <summary>
        /// Filled on the first read of CashInModes and reused after that.
        /// </summary>
        private static List<CashInMode> S_CashInModes;

        public static CashInMode GetById(int id)
        {
            foreach (var e in CashInModes)
                if (e.Id == id) return e;
            // An unknown id such as 7 also yields NORMAL, so it cannot be told apart from id 0.
            return NORMAL;
        }
        public static CashInMode GetByName(string name)
        {
            // The match is exact: "LIMO" finds nothing because the stored name is "LIMONADE".
            foreach (var e in CashInModes)
                if (e.Name == name) return e;
            return NORMAL;
        }

        public static IEnumerable<CashInMode> CashInModes
        {
            get
            {
                if (S_CashInModes == null)
                {
                    S_CashInModes = new List<CashInMode>();
                    S_CashInModes.Add(CashInMode.NORMAL);
                    S_CashInModes.Add(CashInMode.LIMO);
                    S_CashInModes.Add(CashInMode.PerUser);
                }
                return S_CashInModes;
            }
        }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
