/*
 * Flattens one sales-order line and its order into a single serializable row, with a French
 * display name on each column. Order-level fields such as dates, machines, users, report and
 * receipt numbers sit beside product, quantity, price, tax and send-status fields. The hour, month
 * and day-of-week columns are derived from CreatedDate on first read and then cached.
 * RecomputeTaxes rebuilds the tax-excluded total and the tax amount from TotalDue and TaxRate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Represent line created by SalesOrder Archiving/Temporary archiving
    /// </summary>
    [DataContract]
    public class CancelledDetailLine : BaseObject
    {
        public CancelledDetailLine()
        { }

        #region SalesOrder fields

        [Display(Name = "Date archive")]
        [DataMember]
        public DateTime ArchivedDate { get; set; }

        [Display(Name = "Date création")]
        [DataMember]
        public DateTime CreatedDate { get; set; }

        [Display(Name = "Date clôture")]
        [DataMember]
        public DateTime ClosedDate { get; set; }

        [Display(Name = "Caisse propriétaire")]
        [DataMember]
        public string CreatePosMachineName { get; set; }

        [Display(Name = "Propriétaire")]
        [DataMember]
        public string CreateUserLogin { get; set; }

        [Display(Name = "Caisse encaisseuse")]
        [DataMember]
        public string ClosedPosMachineName { get; set; }

        [Display(Name = "Encaisseur")]
        [DataMember]
        public string ClosedUserLogin { get; set; }

        [Display(Name = "Vendeur")]
        [DataMember]
        public string OrderUserLogin { get; set; }

        [Display(Name = "Client")]
        [DataMember]
        public string CustomerLogin { get; set; }

        [Display(Name = "Type opération")]
        [DataMember]
        public string OperationType { get; set; }

        [Display(Name = "Type vente")]
        [DataMember]
        public string SalesTypeName { get; set; }

        [Display(Name = "No rapport")]
        [DataMember]
        public string ReportNumber { get; set; }

        [Display(Name = "No ticket")]
        [DataMember]
        public string ReceiptNumber { get; set; }

        [Display(Name = "Table")]
        [DataMember]
        public string SalesOrderName { get; set; }

        #endregion

        #region SalesOrderLine/Product fields

        [Display(Name = "Catégorie produit")]
        [DataMember]
        public string ProductCategoryName { get; set; }

        [Display(Name = "Sous-catégorie produit")]
        [DataMember]
        public string ProductSubCategoryName { get; set; }

        [Display(Name = "No cpte pdt")]
        [DataMember]
        public string ProductAccountingGroupCode { get; set; }
        [Display(Name = "No cpte catégorie")]
        [DataMember]
        public string ProductCategoryAccountingGroupCode { get; set; }
        [Display(Name = "No cpte sous-catégorie")]
        [DataMember]
        public string ProductSubCategoryAccountingGroupCode { get; set; }

        [Display(Name = "Code barre")]
        [DataMember]
        public string BarCode { get; set; }

        [Display(Name = "Code pdt")]
        [DataMember]
        public string Code { get; set; }

        [Display(Name = "Libellé article")]
        [DataMember]
        public string Name { get; set; }

        [Display(Name = "Quantité")]
        [DataMember]
        public double Qty { get; set; }

        [Display(Name = "PU TTC")]
        [DataMember]
        public decimal UnitPrice { get; set; }

        [Display(Name = "Sous-total TTC")]
        [DataMember]
        public decimal SubTotal { get; set; }

        [Display(Name = "Total remise TTC")]
        [DataMember]
        public decimal TotalDiscountValue { get; set; }

        /// <summary>
        /// Read as a fraction (0.2 for 20%) by RecomputeTaxes and GetFullProductCategoryName.
        /// </summary>
        [Display(Name = "Taux TVA")]
        [DataMember]
        public double TaxRate { get; set; }

        [Display(Name = "Code TVA")]
        [DataMember]
        public string TaxCode { get; set; }

        [Display(Name = "Total HT")]
        [DataMember]
        public decimal TotalDueTaxExcluding { get; set; }

        [Display(Name = "Total TTC")]
        [DataMember]
        public decimal TotalDue { get; set; }
         
        [Display(Name = "Total TVA")]
        [DataMember]
        public decimal TotalTaxAmount { get; set; }

        [Display(Name = "Annulée")]
        [DataMember]
        public bool IsCancelled { get; set; }

        /// <summary>
        /// Numeric code, with its text kept separately in SendStatusLabel; nothing here keeps the
        /// two in step.
        /// </summary>
        [Display(Name = "Code statut envoi")]
        [DataMember]
        public int SendStatus { get; set; }

        [Display(Name = "Statut envoi")]
        [DataMember]
        public string SendStatusLabel { get; set; }

        #endregion

        #region Additional fields

        /// <summary>
        /// Computed from CreatedDate on first read and then cached, so a later change to
        /// CreatedDate is not reflected unless null is assigned first. 'HH' gives the 24-hour hour,
        /// so 14:35 reads as '14H'. It carries no DataMember attribute, so it is not serialized.
        /// </summary>
        private string _CreateHour;

        [Display(Name = "Heure")]
        public string CreateHour
        {
            get
            {
                if (_CreateHour == null)
                    _CreateHour = this.CreatedDate.ToString("HH") + "H";
                return _CreateHour;
            }
            set { _CreateHour = value; }
        }

        /// <summary>
        /// Nullable so that "not yet computed" is distinct from any month value; the first read
        /// caches CreatedDate.Month, 1 to 12. The public setter takes an int, so once the value is
        /// read or set, the cache can no longer be cleared.
        /// </summary>
        private int? _CreateMonth;

        [Display(Name = "Mois")]
        public int CreateMonth
        {
            get
            {
                if (_CreateMonth == null)
                    _CreateMonth = this.CreatedDate.Month;
                return (int)_CreateMonth;
            }
            set { _CreateMonth = value; }
        }

        private string _CreateDayOfWeek;

        [Display(Name = "Jour")]
        public string CreateDayOfWeek
        {
            get
            {
                // The numeric DayOfWeek prefix, where Sunday is 0, makes these strings sort Sunday
                // first. 'ddd' follows the current culture, so a Wednesday reads '3=Wed' under
                // English and '3=mer.' under French.
                if (_CreateDayOfWeek == null)
                    _CreateDayOfWeek = ((int)this.CreatedDate.DayOfWeek).ToString() + "=" + this.CreatedDate.ToString("ddd");
                return _CreateDayOfWeek;
            }
            set
            {
                _CreateDayOfWeek = value;
            }
        }

        /// <summary>
        /// The "p" format multiplies by 100 and follows the current culture, so category "Drinks"
        /// at rate 0.2 gives "Drinks(20.00%)" under en-US.
        /// </summary>
        public string GetFullProductCategoryName()
        {
            return ProductCategoryName + "(" + TaxRate.ToString("p") + ")";
        }
        #endregion

        /// <summary>
        /// Backs the tax out of the tax-inclusive TotalDue. With TotalDue 12.00 and TaxRate 0.2,
        /// TotalDueTaxExcluding is 12.00 / 1.2 = 10.00 and TotalTaxAmount is 2.00. The excluded
        /// amount is not rounded, so a rate like 0.055 leaves many decimals. The tax is taken as
        /// the remainder, so the two amounts sum to TotalDue. UnitPrice, SubTotal and
        /// TotalDiscountValue are left untouched.
        /// </summary>
        public void RecomputeTaxes()
        {
            TotalDueTaxExcluding = TotalDue / (1 + (decimal)TaxRate);
            TotalTaxAmount = TotalDue - TotalDueTaxExcluding;
        }
    }
}
