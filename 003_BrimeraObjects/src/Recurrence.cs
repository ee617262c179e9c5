/*
 * Enum-like set of three recurrence kinds: None (0), EndOfService (1) and External (2). They are
 * exposed through a lazily filled list and looked up by Id or Name, with None as the fallback.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class Recurrence
    {
        /// <summary>
        /// Filled on the first read of Recurrences in the order None, EndOfService, External;
        /// lookups scan it in that order.
        /// </summary>
        private static List<Recurrence> S_EnumItems;

        public static readonly Recurrence None = new Recurrence() { Id = 0, Name = "AUCUNE" };
        public static readonly Recurrence EndOfService = new Recurrence() { Id = 1, Name = "FIN DE SERVICE" };
        public static readonly Recurrence External = new Recurrence() { Id = 2, Name = "EXTERNE" };

        public static Recurrence GetById(int id)
        {
            foreach (var item in Recurrences)
            {
                if (item.Id == id)
                    return item;
            }
            return None;
        }

        public static Recurrence GetByName(string name)
        {
            foreach (var item in Recurrences)
            {
                if (item.Name == name)
                    return item;
            }
            // Requires an exact, case-sensitive match on Name. For example, "EXTERNE" finds
            // External, but "Externe" gives None.
            return None;
        }

        public static IEnumerable<Recurrence> Recurrences
        {
            get
            {
                if (S_EnumItems == null)
                {
                    S_EnumItems = new List<Recurrence>();

                    S_EnumItems.Add(None);
                    S_EnumItems.Add(EndOfService);
                    S_EnumItems.Add(External);
                }

                return S_EnumItems;
            }
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
