/*
 * Describes one payment taken on a sales order as a serializable data contract. It carries the
 * ticket, report, table, payment and tip amounts, the creators and the origin. All data members
 * are plain auto-properties with no change notification. The only logic is SalesChannel, which is
 * not a data member and falls back to a value derived from SourceOrigin whenever it has not been
 * set.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
	[DataContract]
	public class CashInSalesOrderLine : BaseObject
	{
		public CashInSalesOrderLine()
			: base()
		{
		}

        [DataMember]
        [Display(Name = "Date")]
        public DateTime ArchivedDate { get; set; }

        [DataMember]
        [Display(Name = "Caisse")]
        public string CreatePosMachineName { get; set; }

        [Display(Name = "Utilisateur")]
        [DataMember]
        public string CreateUserLogin { get; set; }

        [DataMember]
        [Display(Name = "Type opération")]
        public string OperationType { get; set; }

        [DataMember]
        [Display(Name = "Type vente")]
        public string SalesTypeName { get; set; }

        [DataMember]
        [Display(Name = "No rapport")]
        public string ReportNumber { get; set; }

        [DataMember]
        [Display(Name = "No ticket")]
        public string ReceiptNumber { get; set; }

        [DataMember]
        [Display(Name = "Date clôture")]
        public DateTime ClosedDate { get; set; }

        [DataMember]
        [Display(Name = "Table")]
        public string SalesOrderName { get; set; }

        [DataMember]
        [Display(Name = "Type")]
        public string PaymentType { get; set; }

        [DataMember]
        [Display(Name = "Valeur")]
        public decimal Value { get; set; }

        [DataMember]
        [Display(Name = "Encaissement total")]
        public decimal ValueCashIn { get; set; }

        [DataMember]
        [Display(Name = "Pourboire")]
        public decimal TipValue { get; set; }

		/// <summary>
		/// Int quantity field with no range check; zero and negative values are stored as given.
		/// </summary>
		[Display(Name="Info quantité")]
		[DataMember]
        public int QtyInfo { get; set; }

		[Display(Name="Date création")]
		[DataMember]
        public DateTime CreateDate { get; set; }

        [Display(Name = "Propriétaire")]
        [DataMember]
        public string SalesOrderCreateUserLogin { get; set; }

        [DataMember]
        [Display(Name = "Origine")]
        public string SourceOrigin { get; set; }

        [DataMember]
        [Display(Name = "Code barre")]
        public string BarCode { get; set; }

        [DataMember]
        [Display(Name = "Client")]
        public string CustomerLogin { get; set; }
        [DataMember]
        [Display(Name = "Code opération")]
        public string OperationCode { get; set; }

        /// <summary>
        /// The backing field has no DataMember attribute, so a deserialized object starts without a
        /// channel and derives one on first read.
        /// </summary>
        private string _SalesChannel;
        [Display(Name = "Canal")]
        public string SalesChannel
        {
            get
            {
                // On a read where the field is null or empty, an empty or null SourceOrigin gives
                // "CAISSES" and any other origin gives "PLATEFORMES". For example, SourceOrigin
                // "web" yields "PLATEFORMES". The derived value is stored in the field, so
                // changing SourceOrigin later does not alter a channel that was already read.
                if (string.IsNullOrEmpty(_SalesChannel))
                {
                    if (string.IsNullOrEmpty(this.SourceOrigin))
                    {
                        _SalesChannel = "CAISSES";
                    }
                    else
                    {
                        _SalesChannel = "PLATEFORMES";
                    }
                }
                return _SalesChannel;
            }
            set
            {
                // Any value is accepted. Assigning null or empty makes the next read derive the
                // channel again from the current SourceOrigin.
                _SalesChannel = value;
            }
        }
	   
	}
}
