/*
 * One reporting row for lost sales: dates, product identity, lost and sold quantities, tax rate,
 * unit prices and margin, lost totals and the loss reason. The [Display] names supply French
 * captions. The two members without [DataMember], TotalQty and CreateDayOfWeek, are left out of
 * DataContract serialization and are computed when read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class LostSalesOrderDetailLine : BaseObject, IProductCategoryName
    {
        public LostSalesOrderDetailLine()
        {

        }

        [Display(Name = "Date de création")]
        [DataMember]
        public DateTime CreateDate { get; set; }

        [Display(Name = "Date de perte")]
        [DataMember]
        public DateTime ArchiveDate { get; set; }

        [DataMember]
        [Display(Name = "Catégorie")]
        public string ProductCategoryName { get; set; }

        [DataMember]
        [Display(Name = "Sous-Catégorie")]
        public string ProductSubCategoryName { get; set; }

        [DataMember]
        [Display(Name = "Id pdt")]
        public Guid ProductId { get; set; }

        [DataMember]
        [Display(Name = "Code pdt")]
        public string Code { get; set; }

        [DataMember]
        [Display(Name = "Libellé article")]
        public string Name { get; set; }
        
        [DataMember]
        [Display(Name = "Quantité perdue")]
        public double LostQty { get; set; }

        [DataMember]
        [Display(Name = "Quantité vendue")]
        public double SoldQty { get; set; }

        [Display(Name = "Quantité totale")]
        public double TotalQty
        {
            // Sum of the two quantities, e.g. 2 lost and 3 sold gives 5. It is not stored, so it
            // always follows the current values.
            get { return this.LostQty + this.SoldQty; }
        }

        [DataMember]
        [Display(Name = "Taux TVA")]
        public double TaxRate { get; set; }

        [DataMember]
        [Display(Name = "PUAHT")]
        public decimal UnitCostPriceTaxExcluding { get; set; }


        [DataMember]
        [Display(Name = "MARGE UHT")]
        public decimal UnitMarginTaxExcluding { get; set; }

        [DataMember]
        [Display(Name = "PU HT")]
        public decimal UnitPriceTaxExcluding { get; set; }

        [DataMember]
        [Display(Name = "Total marge perdue")]
        public decimal TotalMarginDue { get; set; }
        
        [DataMember]
        [Display(Name = "PU TTC")]
        public decimal UnitPrice { get; set; }

        [DataMember]
        [Display(Name = "Total TTC perdu")]
        public decimal TotalDue { get; set; }

        [DataMember]
        [Display(Name = "Raison de la perte")]
        public string LostReason { get; set; }


        private string _CreateDayOfWeek;
        [Display(Name = "Jour")]
        public string CreateDayOfWeek
        {
            get
            {
                // Built once and cached. DayOfWeek counts Sunday as 0, so adding 1 gives 1 for
                // Sunday through 7 for Saturday; then come "=" and the abbreviated day name in the
                // current culture, so a Monday gives "2=" followed by that name. Later changes to
                // CreateDate do not refresh the cached text.
                if (_CreateDayOfWeek == null) _CreateDayOfWeek = ((int)this.CreateDate.DayOfWeek + 1).ToString() + "=" + this.CreateDate.ToString("ddd");
                return _CreateDayOfWeek;
            }
            set
            {
                // Assigned text replaces the computed one; assigning null makes the next read
                // rebuild it from CreateDate.
                _CreateDayOfWeek = value;
            }
        }
    }
}
