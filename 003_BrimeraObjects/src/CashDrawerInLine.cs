/*
 * Holds one cash-drawer entry as a serializable data contract: drawer code, category, comment,
 * type, amount, date and creator details. The field-backed setters write the field and call the
 * inherited NotifyPropertyChanged only when the new value differs, so assigning the same value
 * again raises nothing. FullComment is computed on each read from Category and Comment. It has no
 * DataMember attribute, so it is not carried in the serialized object.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CashDrawerInLine : BaseObject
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
                // String != compares contents, so assigning an equal string does nothing. Null and
                // empty count as different values, so switching between them still notifies.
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
        /// <summary>
        /// CreateUserLogin, CreatePosMachineName and IsCanceled are plain auto-properties and raise
        /// no change notification when set.
        /// </summary>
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
		/// Returns Category followed by the comment in parentheses. For example, Category "Fond"
		/// with Comment "Caisse 2" gives "Fond(Caisse 2)".
		/// </summary>
		public string FullComment
		{
			get{
				StringBuilder builder = new StringBuilder();
				builder.Append(this.Category);
				string comm = this.Comment;
				// Any comment containing RAPPORT (case-sensitive) is shown as "auto", so "RAPPORT
				// 15" yields "Fond(auto)". The null check keeps Contains from being called on
				// null.
				if(comm!=null && comm.Contains("RAPPORT"))
					comm = "auto";
				// A null, empty or whitespace comment adds no parentheses and leaves only the
				// category. A null Category appends nothing, so if both are null the result is an
				// empty string.
				if (!string.IsNullOrWhiteSpace(comm))
				{
					builder.Append("(").Append(comm).Append(")");
				}
				return builder.ToString();
			}
		}
		/// <summary>
		/// The cancellation flag is stored as a string, and no value format is enforced here.
		/// </summary>
		[Display(Name="Annulée")]
		[DataMember]
        public string IsCanceled
        {
            get;
            set;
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
                // Decimal comparison is by value, so changing 1.0 to 1.00 counts as equal and
                // raises no notification.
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
        [DataMember]
        [Display(Name="Date")]
        public DateTime CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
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
