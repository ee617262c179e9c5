/*
 * Defines two receipt-printing modes as shared static instances and finds them by id or by name.
 * Both lookups walk a list that is built on first access, and return AUTO when no entry matches.
 */
using System.Collections.Generic;

namespace Brimera.Objects
{
    public class PrintReceiptMode
    {
        public static PrintReceiptMode AUTO = new PrintReceiptMode() { Id = 0, Name = "AUTO" };
        public static PrintReceiptMode MANUAL = new PrintReceiptMode() { Id = 1, Name = "MANUEL" };

        private static List<PrintReceiptMode> S_PrintReceiptModes;

        public static PrintReceiptMode GetById(int id)
        {
            foreach (var e in PrintReceiptModes)
                if (e.Id == id) return e;
            // Any id without a match, for example 5, gives AUTO, the same result as id 0.
            return AUTO;
        }
        /// <summary>
        /// The comparison is exact and case-sensitive: "MANUEL" matches, but "MANUAL" or "manuel"
        /// falls back to AUTO.
        /// </summary>
        public static PrintReceiptMode GetByName(string name)
        {
            foreach (var e in PrintReceiptModes)
                if (e.Name == name) return e;
            return AUTO;
        }

        public static IEnumerable<PrintReceiptMode> PrintReceiptModes
        {
            get
            {
                if (S_PrintReceiptModes == null)
                {
                    S_PrintReceiptModes = new List<PrintReceiptMode>();
                    S_PrintReceiptModes.Add(PrintReceiptMode.AUTO);
                    S_PrintReceiptModes.Add(PrintReceiptMode.MANUAL);
                }
                return S_PrintReceiptModes;
            }
        }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
