/*
 * Holds an analytic entity number and type for data exchange and exposes Resumee, a two-line text
 * built from both. Each setter notifies both its own property and Resumee, because the summary is
 * derived from them.
 */
using System.Text;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
	[DataContract]
	public class QuadratusAnalyticDataModel : BaseObject
	{
		//É Propriétés privées

		private string _BusinessEntityNumber;
		private string _BusinessEntityType;
		//Ê Constructeur

		public QuadratusAnalyticDataModel ()
		{
		}
		//Ë Acesseurs

		[DataMember]
		public string BusinessEntityNumber {
			get {
				return _BusinessEntityNumber ;
			}
			set {
				if (_BusinessEntityNumber != value)	{
					_BusinessEntityNumber = value ;
					this.NotifyPropertyChanged("BusinessEntityNumber") ;
					// Resumee has no setter of its own, so this notification is what tells
					// listeners the summary changed.
					this.NotifyPropertyChanged("Resumee") ;
				}
				
			}
		}

		[DataMember]
		public string BusinessEntityType {
			get {
				return _BusinessEntityType ;
			}
			set {
				if (_BusinessEntityType != value){
					_BusinessEntityType = value ;
					this.NotifyPropertyChanged("BusinessEntityType") ;
					this.NotifyPropertyChanged("Resumee") ;
				}
			}
		}

		/// <summary>
		/// Computed on each read and not a data member. For example, number "12" and type "A" give
		/// "Centre : 12", then a line break from AppendLine, then "Nature : A". Null values leave
		/// the text after the colon empty.
		/// </summary>
		public string Resumee {
			get {
				StringBuilder lValue = new StringBuilder();
				lValue.AppendFormat("Centre : {0}", this.BusinessEntityNumber);
				lValue.AppendLine();
				lValue.AppendFormat("Nature : {0}", this.BusinessEntityType);
				return lValue.ToString();
			}
		}

	}
}
