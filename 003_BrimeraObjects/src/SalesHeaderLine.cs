/*
 * Describes one flat, serializable row for a sale, with Display labels on each column. CreateHour,
 * CreateYearMonth, CreateMonth, CreateDayOfWeek and SalesChannel are not DataMembers. Each is
 * computed from CreatedDate or SourceOrigin on first read and then cached in a backing field. A
 * setter can replace any cached value, and later changes to the source property do not refresh a
 * value already cached.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// DataContract class pour caisse lourde et légère
    /// </summary>
    [DataContract]
    public class SalesHeaderLine
    {
        [DataMember]
        [Display(Name = "Nb")]
        public int Count { get; set; } = 1;

        public SalesHeaderLine()
        {

        }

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

        [Display(Name = "Identifiant ticket")]
        [DataMember]
        public string SalesOrderId { get; set; }

        [Display(Name = "Localisation")]
        [DataMember]
        public string Localisation { get; set; }

        [Display(Name = "Zone")]
        [DataMember]
        public string Area { get; set; }

        [Display(Name = "Sous-total TTC")]
        [DataMember]
        public decimal SubTotal { get; set; }

        [Display(Name = "Total TTC")]
        [DataMember]
        public decimal TotalDue { get; set; }

        [Display(Name = "Cv")]
        [DataMember]
        public int TotalGuestCount { get; set; }

        private string _CreateHour;
        [Display(Name = "Heure")]
        public string CreateHour
        {
            get
            {
                // Computed once and then cached. "HH" is the 24-hour format, so a creation at five
                // past two in the afternoon gives "14H".
                if (_CreateHour == null)
                    _CreateHour = CreatedDate.ToString("HH") + "H";

                return _CreateHour;
            }
            set { _CreateHour = value; }
        }

        private string _CreateYearMonth;
        [Display(Name = "Année-Mois")]
        public string CreateYearMonth
        {
            get
            {
                // Produces a four-digit year, a dash and a two-digit month, formatted on first
                // read and cached.
                if (_CreateYearMonth == null)
                    _CreateYearMonth = CreatedDate.ToString("yyyy-MM");

                return _CreateYearMonth;
            }
            set { _CreateYearMonth = value; }
        }

        private int? _CreateMonth;
        [Display(Name = "Mois")]
        public int CreateMonth
        {
            get
            {
                // The backing field is nullable so that null can mean "not yet computed".
                // CreatedDate.Month always lies between 1 and 12.
                if (_CreateMonth == null)
                    _CreateMonth = CreatedDate.Month;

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
                if (_CreateDayOfWeek == null)
                    _CreateDayOfWeek = (((int)CreatedDate.DayOfWeek) + 1).ToString() + "=" + CreatedDate.ToString("ddd");

                return _CreateDayOfWeek;
            }
            set { _CreateDayOfWeek = value; }
        }

        [DataMember]
        [Display(Name = "Partie de la journée")]
        public int DayPart { get; set; }

        [Display(Name = "Origine")]
        [DataMember]
        public string SourceOrigin { get; set; }

        private string _SalesChannel;
        [Display(Name = "Canal")]
        public string SalesChannel
        {
            get
            {
                // Unlike the other cached properties, this test uses IsNullOrEmpty, so assigning
                // an empty string makes the next read recompute the value.
                if (string.IsNullOrEmpty(_SalesChannel))
                {
                    // Any non-empty SourceOrigin selects "PLATEFORMES". A null or empty one
                    // selects "CAISSES". The choice is then cached.
                    bool LccSalesOrder = !string.IsNullOrEmpty(this.SourceOrigin);
                    if (LccSalesOrder)
                        _SalesChannel = "PLATEFORMES";
                    else
                        _SalesChannel = "CAISSES";
                }
                return _SalesChannel;
            }
            set { _SalesChannel = value; }
        }
    }
}
