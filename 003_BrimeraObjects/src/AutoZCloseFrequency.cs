using System.Collections.Generic;

namespace Brimera.Objects
{
    /// <summary>
    /// Fréquence de la clôture Z automatique (EndOfServiceOptions.AutoZCloseFrequencyValue).
    /// Aucune fréquence n'est définie ici : toute valeur donne null (pas de clôture automatique).
    /// </summary>
    public class AutoZCloseFrequency
    {
        public static IEnumerable<AutoZCloseFrequency> AutoZCloseFrequencies
        {
            get { return new AutoZCloseFrequency[0]; }
        }

        public static AutoZCloseFrequency GetByValue(string value)
        {
            foreach (var f in AutoZCloseFrequencies)
                if (f.Value == value)
                    return f;
            return null;
        }

        public string Value { get; set; }
        public string Name { get; set; }
    }
}
