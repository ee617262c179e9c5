using System.Collections.Generic;

namespace Brimera.Objects
{
    /// <summary>
    /// Contrôle demandé à la clôture (EndOfServiceOptions.Mode). Un mode inconnu ou null donne Nothing.
    /// </summary>
    public class CheckMode
    {
        public static readonly CheckMode Nothing = new CheckMode { Mode = "Nothing", Name = "AUCUN" };

        public static IEnumerable<CheckMode> CheckModes
        {
            get { return new[] { Nothing }; }
        }

        public static CheckMode GetByMode(string mode)
        {
            foreach (var c in CheckModes)
                if (c.Mode == mode)
                    return c;
            return Nothing;
        }

        public string Mode { get; set; }
        public string Name { get; set; }
    }
}
