/*
 * A flat data-contract row of product fields. Two display helpers translate stored codes to and
 * from readable names, and neither helper is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductExportLine
    {
        public ProductExportLine()
        {
        }

        [DataMember]
        public string ProductCategoryName { get; set; }
        [DataMember]
        public string ProductSubCategoryName { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal UnitPrice { get; set; }
        [DataMember]
        public string BarCode { get; set; }
        [DataMember]
        public string BackColor { get; set; }
        [DataMember]
        public string ForeColor { get; set; }
        [DataMember]
        public double? TaxRate { get; set; }
        [DataMember]
        public decimal UnitPrice1 { get; set; }
        [DataMember]
        public decimal UnitPrice2 { get; set; }
        [DataMember]
        public decimal SetUnitPrice { get; set; }

        /// <summary>
        /// Maps the stored integer to its EPrintLocation name, and a number with no named member
        /// prints as its digits. The setter changes PrintLocation only when the text parses as that
        /// enum, and numeric text also parses. Only the integer is serialized.
        /// </summary>
        public string PrintLocationLabel
        {
            get
            {
                return ((EPrintLocation)this.PrintLocation).ToString();
            }
            set
            {
                EPrintLocation eValue = EPrintLocation.None;
                if (Enum.TryParse<EPrintLocation>(value, out eValue))
                {
                    this.PrintLocation = (int)eValue;
                }
            }
        }

        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public int PrintLocation { get; set; }
        [DataMember]
        public string Family { get; set; }
        [DataMember]
        public decimal EcoPartDEEE { get; set; }
        [DataMember]
        public decimal EcoPartDEA { get; set; }
        [DataMember]
        public decimal? UnitCostPriceTaxExcluding { get; set; }
        [DataMember]
        public string UnitCode { get; set; }

        [DataMember]
        public string AccountingAccountGroupCode { get; set; }
        /// <summary>
        /// Ne sert pas ici, juste à l'affichage dans les grilles
        /// </summary>
        public string AccountingAccountGroupName
        {
            get
            {
                // Resolves the name from the stored code through ProductAccountingAccountGroup,
                // and the setter looks up the code by name, so only AccountingAccountGroupCode is
                // kept and serialized.
                return Objects.ProductAccountingAccountGroup.GetByCode(AccountingAccountGroupCode).Name;
            }
            set
            {
                AccountingAccountGroupCode = Objects.ProductAccountingAccountGroup.GetByName(value).AccountingAccountGroupCode;
            }
        }

        /// <summary>
        /// product
        /// </summary>
        [DataMember]
        public int ProductType { get; set; }
        [DataMember]
        public bool? OffSales { get; set; }
        [DataMember]
        public bool? IsPriceRequired { get; set; }

        [DataMember]
        public decimal? UnitPricePerUnitCode { get; set; }
        [DataMember]
        public string Capacity { get; set; }

    }
}
