/*
 * Holds one cash-drawer exit line as a serializable data contract, with the same shape as the
 * entry line: drawer code, category, comment, type, amount, date and creator. Setters backed by a
 * private field notify through the inherited NotifyPropertyChanged only on an actual change. The
 * login, machine and cancellation properties are bare auto-properties that notify nothing.
 * FullComment merges category and comment for display and is computed on read, outside the data
 * contract.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CashDrawerOutLine : BaseObject
    {
        private string _CashDrawerCode;
        [Display(Name="Code tiroir")]
        [DataMember]
        public string CashDrawerCode
        {
            get
            {
                return _CashDrawerCode;
            }
            set
            {
                // Notification depends on the value really changing. Assigning the current string
                // again, or null over null, is silently ignored.
                if (_CashDrawerCode != value)
                {
                    _CashDrawerCode = value;
                    this.NotifyPropertyChanged("CashDrawerCode");
                    return;
                }
            }
        }
        private string _Category;
        [Display(Name="Catégorie")]
        [DataMember]
        public string Category
        {
            get
            {
                return _Category;
            }
            set
            {
                if (_Category != value)
                {
                    _Category = value;
                    this.NotifyPropertyChanged("Category");
                    return;
                }
            }
        }
        [DataMember]
		[Display(Name="Utilisateur")]
        public string CreateUserLogin { get; set; }
        [DataMember]
		[Display(Name="Caisse")]
        public string CreatePosMachineName { get; set; }
        private string _Comment;
        [Display(Name="Comment")]
        [DataMember]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    this.NotifyPropertyChanged("Comment");
                    return;
                }
            }
        }
		/// <summary>
		/// The cancellation flag is stored as a string, so callers compare text rather than a bool;
		/// nothing here restricts its content.
		/// </summary>
		[Display(Name="Annulée")]
		[DataMember]
        public string IsCanceled
        {
            get;
            set;
        }


		/// <summary>
		/// Combines the category with a parenthesised comment. For example, Category "Retrait" and
		/// Comment "banque" give "Retrait(banque)".
		/// </summary>
		public string FullComment
		{
			get{
				StringBuilder builder = new StringBuilder();
				builder.Append(this.Category);
				//allow no comment
				string comm = this.Comment;
				// The match is ordinal and case-sensitive: "RAPPORT 7" becomes "auto", but
				// "rapport 7" is kept as written.
				if(comm!=null && comm.Contains("RAPPORT"))
					comm = "auto";
				// Whitespace-only comments are treated like no comment, so the result is just the
				// category, or an empty string if Category is null too.
				if (!string.IsNullOrWhiteSpace(comm))
				{
					builder.Append("(").Append(comm).Append(")");
				}
				return builder.ToString();
			}
		}

        private string _Type;
        [Display(Name="Type")]
        [DataMember]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    _Type = value;
                    this.NotifyPropertyChanged("Type");
                    return;
                }
            }
        }
        private decimal _Value;
        [Display(Name="Valeur")]
        [DataMember]
        public decimal Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Amounts are compared as decimals, so 5 and 5.00 are equal and produce no
                // notification.
                if (_Value != value)
                {
                    _Value = value;
                    this.NotifyPropertyChanged("Value");
                    this.NotifyPropertyChanged("DebitValue");
                    this.NotifyPropertyChanged("ValueString");
                    return;
                }
            }
        }
        private DateTime _CreateDate;
        [Display(Name="Date")]
        [DataMember]
        public DateTime CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
                // DateTime equality compares ticks only, so the same instant with a different Kind
                // is not seen as a change.
                if (_CreateDate != value)
                {
                    _CreateDate = value;
                    this.NotifyPropertyChanged("CreateDate");
                    return;
                }
            }
        }



    }
}
