using Brimera.Common;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Brimera.Objects
{
    [DataContract]
    public class TaxLine : BaseObject
    {
        #region Static Methods

        /// <summary>
        /// Renvoi la chaine de caractère qui contient les informations logiques sur la liste de taxes. 
        /// </summary>
        /// <param name="taxLines">Liste des taxes</param>
        /// <returns>Chaine sérialisée avec le taux en %0000 suivi du montant encaissé en centimes. Ex : "0550:12026|0550:25750"</returns>
        public static string ComputeInfo(TaxLine[] taxLines)
        {
            // Builds one "rate:amount" entry per line, separated by "|", in the order of the
            // array.
            var info = new StringBuilder();
            foreach (var t in taxLines)
            {
                // Rate in hundredths of a percent, truncated and padded to four digits: 0.055
                // gives "0550". Rates of 100% or more give five digits or more.
                info.Append(((long)(t.TaxRate * 10000)).ToString("D4"));
                info.Append(":");
                // Amount incl. tax in cents, truncated toward zero: 120.269 gives "12026".
                info.Append(((long)(t.AllTaxesIncluded * 100)).ToString());
                info.Append("|");
            }
            // Drops the trailing separator; an empty array returns an empty string. A null array
            // throws.
            if (info.Length > 1)
            {
                info.Remove(info.Length - 1, 1);
            }
            return info.ToString();
        }

        #endregion

        [DataMember]
        public Guid TaxId { get; set; }
        [DataMember]
        public double TaxRate { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// Taxe incluse
        /// </summary>
        [DataMember]
        public decimal AllTaxesIncluded { get; set; }

        /// <summary>
        /// Hors taxe
        /// </summary>
        [DataMember]
        public decimal ExcludingTax { get; set; }

        /// <summary>
        /// Montant de la remise qui est inclus dans ce Tax Line
        /// </summary>
        [DataMember]
        public decimal DiscountValue { get; set; }

        /// <summary>
        /// The Double accessors convert to and from the decimal fields; setting a double out of
        /// decimal range, NaN or infinity throws.
        /// </summary>
        public double TaxAmountDouble
        {
            get
            {
                return Convert.ToDouble(TaxAmount);
            }
            set
            {
                TaxAmount = Convert.ToDecimal(value);
            }
        }

        public double ExcludingTaxDouble
        {
            get
            {
                return Convert.ToDouble(ExcludingTax);
            }
            set
            {
                ExcludingTax = Convert.ToDecimal(value);
            }
        }

        public double AllTaxesIncludedDouble
        {
            get
            {
                return Convert.ToDouble(AllTaxesIncluded);
            }
            set
            {
                AllTaxesIncluded = Convert.ToDecimal(value);
            }
        }

        /// <summary>
        /// Derives the excl.-tax amount and the tax from the incl.-tax amount, unrounded: 120 at
        /// rate 0.2 gives 100 excl. and 20 tax. Both values are overwritten.
        /// </summary>
        public void RefreshValuesFromAllTaxesIncluded()
        {
            // A rate of -1 divides by zero and throws.
            ExcludingTax = AllTaxesIncluded / (decimal)(1.0 + TaxRate);
            TaxAmount = AllTaxesIncluded - ExcludingTax;
        }

        public TaxLine()
        {
        }
    }
}
