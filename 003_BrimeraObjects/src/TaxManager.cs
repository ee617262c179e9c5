using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Objects
{
    /// <summary>
    /// Permet de mémoriser des courbes de taxes en fonction de leur taux (qui sert de clé).
    /// </summary>
    public class TaxManager
    {
        /// <summary>
        /// Keyed on the exact double rate, so 0.2 and a computed 0.19999999 become separate lines;
        /// sorted ascending, so First() is the lowest rate.
        /// </summary>
        private SortedDictionary<double, TaxLine> _TaxLines = new SortedDictionary<double, TaxLine>();

        public TaxManager()
        {
        }

        /// <summary>
        /// Ajoute ou fusionne une courbe de taxe dans la liste.
        /// </summary>
        /// <param name="taxRate">i.e. 20%. (0.20)</param>
        public TaxLine Add(double taxRate, decimal allTaxesIncluded)
        {
            // Lines with the same rate are merged by summing incl.-tax amounts, then the derived
            // values are recomputed from the total.
            if (!_TaxLines.ContainsKey(taxRate))
            {
                // New lines carry the rate and the amounts; TaxId and TaxCode stay at their
                // defaults.
                _TaxLines.Add(taxRate, new TaxLine { TaxRate = taxRate });
            }
            var tax = _TaxLines[taxRate];
            tax.AllTaxesIncluded += allTaxesIncluded;
            tax.RefreshValuesFromAllTaxesIncluded();
            return tax;
        }

        public decimal AllTaxesIncluded
        {
            get
            {
                decimal total;
                total = 0;
                foreach (var taxLine in _TaxLines.Values)
                {
                    total += taxLine.AllTaxesIncluded;
                }
                return total;
            }
        }

        /// <summary>
        /// Force TaxLines to reflect targetAllTaxesIncluded, by compressing all TaxLines.
        /// The computation are made among TaxLine.AllTaxesIncluded property.
        /// </summary>
        public void CompressToTargetAllTaxesIncluded(decimal targetAllTaxesIncluded)
        {
            decimal total = AllTaxesIncluded;
            // Throws DivideByZeroException when the current total is zero, including when no lines
            // exist.
            decimal ratio = targetAllTaxesIncluded / total;
            foreach (var taxLine in _TaxLines.Values)
            {
                // Each line is scaled and rounded to cents, so the rounded sum can miss the target
                // by a few cents.
                taxLine.AllTaxesIncluded = Math.Round(taxLine.AllTaxesIncluded * ratio, 2, MidpointRounding.AwayFromZero);
                taxLine.RefreshValuesFromAllTaxesIncluded();
            }

            //Est-ce qu'il reste encore un ajustement à effectuer pour retomber juste?
            decimal diff = targetAllTaxesIncluded - AllTaxesIncluded;
            // The whole rounding remainder goes to the lowest-rate line, so the sum equals the
            // target exactly. Example: three lines of 10 scaled to 10 total give 3.33 each, and
            // the first gets 3.34.
            if (_TaxLines.Count > 0 && diff != decimal.Zero)
            {
                var tax = _TaxLines.Values.First();
                tax.AllTaxesIncluded = tax.AllTaxesIncluded + diff;
                tax.RefreshValuesFromAllTaxesIncluded();
            }
        }
    }
}
