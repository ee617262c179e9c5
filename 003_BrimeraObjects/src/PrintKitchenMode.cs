/*
 * Exposes four kitchen-print modes as shared static instances, each with an Id from 0 to 3 and a
 * display name, and resolves them by Id or by exact name. Both lookups walk the lazily built
 * PrintKitchenModes list, which is in Id order, and fall back to MANUAL when nothing matches.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    public  class PrintKitchenMode 
    {
		/// <summary>
		/// An Id outside 0 to 3 returns MANUAL, not null.
		/// </summary>
		public static PrintKitchenMode GetById(int id)
		{
			foreach (var g in PrintKitchenModes)
				if (g.Id == id)
					return g;
			return MANUAL;
		}

        public static PrintKitchenMode MANUAL = new PrintKitchenMode { Id = 0, Name = "MANUEL" };
        public static PrintKitchenMode AFTERCASHIN = new PrintKitchenMode { Id = 1, Name = "APRES REGLMT" };
        public static PrintKitchenMode AFTERORDER = new PrintKitchenMode { Id = 2, Name = "APRES CMDE" };
        public static PrintKitchenMode MANUALForeGround = new PrintKitchenMode { Id = 3, Name = "MANUEL PREMIER PLAN" };
		
		/// <summary>
		/// Names must match exactly, including spaces and case, so "MANUEL PREMIER PLAN" gives Id 3
		/// while "Manuel" gives the MANUAL fallback.
		/// </summary>
		public static PrintKitchenMode GetByName(string name)
        {
            foreach (var g in PrintKitchenModes)
                if (g.Name == name)
                    return g;
            return MANUAL;
        }

        static List<PrintKitchenMode> S_PrintKitchenModes;
        public static IEnumerable<PrintKitchenMode> PrintKitchenModes
        {
            get
            {
                // Filled on the first read, then the same list is returned on every later call.
                if (S_PrintKitchenModes == null)
                {
                    S_PrintKitchenModes = new List<PrintKitchenMode>();
                    S_PrintKitchenModes.Add(MANUAL);
					S_PrintKitchenModes.Add(AFTERCASHIN);
					S_PrintKitchenModes.Add(AFTERORDER);
					S_PrintKitchenModes.Add(MANUALForeGround);
				}
                return S_PrintKitchenModes;
            }
        }

		public int Id { get; set; }
		public string Name { get; set; }
	}
}
