/*
 * Holds one timeline entry for a sales order: a date, a user login, a POS machine name, and
 * free-text type and detail. Each setter stores the value and then calls NotifyPropertyChanged
 * with that property's name.
 */
using System;

namespace Brimera.Objects
{
	public class SalesOrderTimelineItem : BaseObject
	{
		#region data members
		private DateTime _Date;
		private string _UserLogin;
		private string _PosMachineName;
		private string _Type;
		private string _Detail;

		public DateTime Date {
			get { return _Date; }
			// The notification follows the assignment, so a listener reading Date sees the new
			// value. It is raised even when the value is unchanged.
			set {
				_Date = value;
				NotifyPropertyChanged("Date");
			}
		}

		public string UserLogin {
			get { return _UserLogin; }
			set {
				_UserLogin = value;
				NotifyPropertyChanged("UserLogin");
			}
		}

		public string PosMachineName {
			get { return _PosMachineName; }
			set {
				_PosMachineName = value;
				NotifyPropertyChanged("PosMachineName");
			}
		}

		public string Type {
			get { return _Type; }
			set {
				_Type = value;
				NotifyPropertyChanged("Type");
			}
		}

		public string Detail {
			get { return _Detail; }
			set {
				_Detail = value;
				NotifyPropertyChanged("Detail");
			}
		}
		#endregion
	}
}
