/*
 * Carries one cash-control line for a report: drawer, machine, user, payment type, and three
 * amounts for the starting, theoretical and declared values. Only CashDrawerCode raises a change
 * notification; all other properties are plain auto-properties.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
	[DataContract]
	public class CashInCashControlLine : BaseObject
	{
		public CashInCashControlLine()
			: base()
		{
		}

		[DataMember]
		[Display(Name="Date")]
		public DateTime ArchivedDate{ get; set; }

	    [DataMember]
		[Display(Name="No rapport")]
		public string ReportNumber { get; set;}

		
		private string _CashDrawerCode;
		[Display(Name="Code tiroir")]
		[DataMember]
		public string CashDrawerCode
		{
			get{	return _CashDrawerCode;	}
			set {
				// Notifies only when the code actually changes; null and empty strings count as
				// different values.
				if(_CashDrawerCode!=value){
					_CashDrawerCode = value;
					this.NotifyPropertyChanged("CashDrawerCode");
				}
			}
		}
		[DataMember]
		[Display(Name="Caisse")]
		public string CreatePosMachineName{ get; set; }

		[Display(Name="Utilisateur")]
		[DataMember]
	    public string CreateUserLogin { get; set;}

		[Display(Name="Type")]
		[DataMember]
	    public string PaymentType { get; set;}

		/// <summary>
		/// The three amounts are stored independently. Nothing here derives one from another or
		/// checks that they agree.
		/// </summary>
		[DataMember]
		[Display(Name="Valeur de départ")]
	    public decimal OriginalValue { get; set;}

		[DataMember]
		[Display(Name="Valeur théorique")]
	    public decimal ReportValue { get; set;}

		[Display(Name="Valeur déclarée")]
		[DataMember]
		public decimal Value { get; set;}
	   
	}
}
