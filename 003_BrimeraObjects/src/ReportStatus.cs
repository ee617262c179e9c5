/*
 * Defines the report ratings as eight shared ReportStatus instances, from OK through Exceptionnel,
 * and lets callers look one up by number or by name. The lookups walk ReportStatuses, a list built
 * lazily under a lock on first use, and fall back to OK when nothing matches. Returning the shared
 * instances matters because ReportStatus has no equality override, so CashDrawerReport compares
 * statuses by reference.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ReportStatus
    {
        public static ReportStatus OK = new ReportStatus() { Value = 0, Name = "" };
        public static ReportStatus Catastrophique = new ReportStatus() { Value = 1, Name = "CATASTROPHIQUE" };
        public static ReportStatus Mauvais = new ReportStatus() { Value = 2, Name = "MAUVAIS" };
        public static ReportStatus Passable = new ReportStatus() { Value = 3, Name = "PASSABLE" };
        public static ReportStatus Moyen = new ReportStatus() { Value = 4, Name = "MOYEN" };
        public static ReportStatus Bon = new ReportStatus() { Value = 5, Name = "BON" };
        public static ReportStatus TresBon = new ReportStatus() { Value = 6, Name = "TRES BON" };
        public static ReportStatus Exceptionnel = new ReportStatus() { Value = 7, Name = "EXCEPTIONNEL" };

        [DataMember]
        public int Value { get; set; }

        [DataMember]
        public string Name { get; set; }

        private static object reportStatusLock = new object();
        private static List<ReportStatus> S_ReportStatuses;

        public static ReportStatus GetByValue(int value)
        {
            // Linear search in list order; an unknown number such as 9 returns OK, so callers get
            // OK both for a real match and for a miss.
            foreach(ReportStatus status in ReportStatuses)
            {
                if(status.Value == value)
                {
                    return status;
                }
            }
            return ReportStatus.OK;
        }

        public static ReportStatus GetByName(string name)
        {
            foreach (ReportStatus status in ReportStatuses)
            {
                // The name comparison is exact and case-sensitive: "bon" finds nothing and yields
                // OK.
                if (status.Name == name)
                {
                    return status;
                }
            }
            return ReportStatus.OK;
        }

        public static IEnumerable<ReportStatus> ReportStatuses
        {
            get
            {
                // The lock lets only one thread fill the list. The statuses it adds are already
                // set by the static initializers, which run before any static member is used.
                lock (reportStatusLock)
                {
                    if(S_ReportStatuses == null)
                    {
                        S_ReportStatuses = new List<ReportStatus>();

                        S_ReportStatuses.Add(OK);
                        S_ReportStatuses.Add(Catastrophique);
                        S_ReportStatuses.Add(Mauvais);
                        S_ReportStatuses.Add(Passable);
                        S_ReportStatuses.Add(Moyen);
                        S_ReportStatuses.Add(Bon);
                        S_ReportStatuses.Add(TresBon);
                        S_ReportStatuses.Add(Exceptionnel);
                    }

                    // The same list object is returned on every read, so all callers iterate one
                    // shared collection.
                    return S_ReportStatuses;
                }
            }
        }

        /// <summary>
        /// Public parameterless constructor, used by the static initializers above and available to
        /// serializers.
        /// </summary>
        public ReportStatus()
        {
        }
    }
}
