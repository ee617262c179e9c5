/*
 * Provides a fixed set of five after-send actions as shared static instances, each pairing a
 * numeric Id with a display name, and resolves them by Id or by name. Both lookups scan the lazily
 * built AfterSendActions list, which holds the five instances in Id order, and fall back to Quit
 * when nothing matches, so callers never receive null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    public  class AfterSendAction
    {
		/// <summary>
		/// An unknown id such as 7 matches nothing and returns Quit (Id 0).
		/// </summary>
		public static AfterSendAction GetById(int id)
		{
			foreach (var g in AfterSendActions)
				if (g.Id == id)
					return g;
			return Quit;
		}

        /// <summary>
        /// The match is exact and case-sensitive, so "quitter" or a null name also ends up
        /// returning Quit.
        /// </summary>
        public static AfterSendAction GetByName(string name)
        {
            foreach (var g in AfterSendActions)
                if (g.Name == name)
                    return g;
            return Quit;
        }

        public static AfterSendAction Quit = new AfterSendAction { Id = 0, Name = "QUITTER" };
        public static AfterSendAction Nothing = new AfterSendAction { Id = 1, Name = "RIEN" };
        public static AfterSendAction Disconnect = new AfterSendAction { Id = 2, Name = "DECONNECTER" };
        public static AfterSendAction OnHold = new AfterSendAction { Id = 3, Name = "METTRE EN ATTENTE" };
        public static AfterSendAction New = new AfterSendAction { Id = 4, Name = "NOUVEAU" };

        static List<AfterSendAction> S_AfterSendActions;
        public static IEnumerable<AfterSendAction> AfterSendActions
        {
            get
            {
                // Built on the first read and reused afterwards; the static instances it adds are
                // already set because static field initializers run before any static member is
                // used.
                if (S_AfterSendActions == null)
                {
                    S_AfterSendActions = new List<AfterSendAction>();
                    S_AfterSendActions.Add(Quit);
					S_AfterSendActions.Add(Nothing);
					S_AfterSendActions.Add(Disconnect);
					S_AfterSendActions.Add(OnHold);
					S_AfterSendActions.Add(New);
				}
                return S_AfterSendActions;
            }
        }

        public int Id { get; set; }
        public string Name { get; set; }
	}
}
