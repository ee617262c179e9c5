/*
 * Exposes the two guest-count behaviours, MANUAL (Id 0) and AUTO (Id 1), as shared static
 * instances and resolves them by Id or by exact name. Both lookups scan the lazily built list and
 * return MANUAL when nothing matches.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    public  class GuestCountBehaviour
    {
		public static GuestCountBehaviour GetById(int id)
		{
			foreach (var g in GuestCountBehaviours)
				if (g.Id == id)
					return g;
			return MANUAL;
		}

		public static GuestCountBehaviour MANUAL = new GuestCountBehaviour { Id = 0, Name = "MANUEL" };
        public static GuestCountBehaviour AUTO = new GuestCountBehaviour { Id = 1, Name = "AUTO" };

        /// <summary>
        /// Unmatched or null names, such as "auto" in lower case, resolve to MANUAL.
        /// </summary>
        public static GuestCountBehaviour GetByName(string name)
        {
            foreach (var g in GuestCountBehaviours)
                if (g.Name == name)
                    return g;
            return MANUAL;
        }

        static List<GuestCountBehaviour> S_GuestCountBehaviours;
        public static IEnumerable<GuestCountBehaviour> GuestCountBehaviours
        {
            get
            {
                // The list holds AUTO first, then MANUAL, which is not Id order; anything that
                // enumerates it sees that order.
                if (S_GuestCountBehaviours == null)
                {
                    S_GuestCountBehaviours = new List<GuestCountBehaviour>();
                    S_GuestCountBehaviours.Add(AUTO);
					S_GuestCountBehaviours.Add(MANUAL);
				}
                return S_GuestCountBehaviours;
            }
        }

        public int Id { get; set; }
        public string Name { get; set; }
	}

}
