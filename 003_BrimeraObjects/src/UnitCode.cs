using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Codes d'unité des produits. Sans code (ou "U"), le produit se compte à l'unité ; sinon le
    /// code est une unité de mesure ("KG", "L"…).
    /// </summary>
    public class UnitCode
    {
        public const string Unit = "U";

        /// <summary>
        /// Vrai pour un produit compté à l'unité.
        /// </summary>
        public static bool IsOneUnit(string unitCode)
        {
            return string.IsNullOrWhiteSpace(unitCode) || string.Equals(unitCode.Trim(), Unit, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Unité affichée après une quantité : "unité"/"unités" (pluriel au-delà de 1) pour un
        /// produit compté à l'unité, sinon le code en minuscules (ex. "3/7 kg").
        /// </summary>
        public static string GetDisplayCode(string unitCode, decimal? qty)
        {
            if (IsOneUnit(unitCode))
                return qty.HasValue && Math.Abs(qty.Value) > 1 ? "unités" : "unité";
            return unitCode.Trim().ToLowerInvariant();
        }
    }
}
