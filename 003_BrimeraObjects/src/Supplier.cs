/*
 * Models a supplier record whose fields are serialized through DataContract and whose setters
 * raise property-change notifications through the base class only when a value actually changes.
 * Carre factory support lives in two places: a bit in xFlags, read and written through
 * SupplierFlagsHelper, and a JSON-like configuration string. The string is parsed on demand into a
 * cached CarreFactoryConfig object, and the cache is dropped whenever the string changes. Because
 * UseCarreFactory is computed from xFlags, a change to xFlags also raises a notification for
 * UseCarreFactory so bound views refresh both.
 */
using System;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
	[DataContract]
	public class Supplier : BaseObject
	{
		/// <summary>
		/// Shared, read-only prefix exposed for callers that build names for supplier files.
		/// </summary>
		public static readonly string FilePrefix = "SPR_";

		/// <summary>
		/// CreateDate takes the local clock at construction; a deserializer that restores the
		/// stored value replaces it afterwards.
		/// </summary>
		public Supplier()
		{
			this.CreateDate = DateTime.Now;
		}

		#region ApplicationData Element
		/// <summary>
		/// Plain auto-property, so unlike the other fields a change to it raises no notification.
		/// </summary>
		[DataMember]
		public Guid SupplierId { get; set; }

		private string _Name;
		[DataMember]
		public string Name
		{
			get { return _Name; }
			set
			{
				if (_Name != value)
				{
					_Name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}

		private string _ContactName;
		[DataMember]
		public string ContactName
		{
			get { return _ContactName; }
			set
			{
				if (_ContactName != value)
				{
					_ContactName = value;
					NotifyPropertyChanged("ContactName");
				}
			}
		}

		private string _Email;
		[DataMember]
		public string Email
		{
			get { return _Email; }
			set
			{
				if (_Email != value)
				{
					_Email = value;
					NotifyPropertyChanged("Email");
				}
			}
		}

		private string _AccountingCode;
		[DataMember]
		public string AccountingCode
		{
			get { return _AccountingCode; }
			set
			{
				if (_AccountingCode != value)
				{
					_AccountingCode = value;
					NotifyPropertyChanged("AccountingCode");
				}
			}
		}


		private string _Phone;
		[DataMember]
		public string Phone
		{
			get { return _Phone; }
			set
			{
				if (_Phone != value)
				{
					_Phone = value;
					NotifyPropertyChanged("Phone");
				}
			}
		}

		private string _Fax1;
		[DataMember]
		public string Fax1
		{
			get { return _Fax1; }
			set
			{
				if (_Fax1 != value)
				{
					_Fax1 = value;
					NotifyPropertyChanged("Fax1");
				}
			}
		}

		private string _Fax2;
		[DataMember]
		public string Fax2
		{
			get { return _Fax2; }
			set
			{
				if (_Fax2 != value)
				{
					_Fax2 = value;
					NotifyPropertyChanged("Fax2");
				}
			}
		}

		private string _Mobile;
		[DataMember]
		public string Mobile
		{
			get { return _Mobile; }
			set
			{
				if (_Mobile != value)
				{
					_Mobile = value;
					NotifyPropertyChanged("Mobile");
				}
			}
		}

		private string _ImageSource;
		[DataMember]
		public string ImageSource
		{
			get { return _ImageSource; }
			set
			{
				if (_ImageSource != value)
				{
					_ImageSource = value;
					NotifyPropertyChanged("ImageSource");
				}
			}
		}

		private string _BackColor;
		[DataMember]
		public string BackColor
		{
			get { return _BackColor; }
			set
			{
				if (_BackColor != value)
				{
					_BackColor = value;
					NotifyPropertyChanged("BackColor");
				}
			}
		}

		private string _ForeColor;
		[DataMember]
		public string ForeColor
		{
			get { return _ForeColor; }
			set
			{
				if (_ForeColor != value)
				{
					_ForeColor = value;
					NotifyPropertyChanged("ForeColor");
				}
			}
		}

		private string _Description;
		[DataMember]
		public string Description
		{
			get { return _Description; }
			set
			{
				if (_Description != value)
				{
					_Description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}

		[DataMember]
		public DateTime CreateDate
		{
			get;
			set;
		}

		/// <summary>
		/// Not set anywhere in this class; it keeps whatever value callers or deserialization
		/// assign.
		/// </summary>
		[DataMember]
		public DateTime xModifiedDate
		{
			get;
			set;
		}

		private int _xFlags;
		[DataMember]
		public int xFlags
		{
			get { return _xFlags; }
			set
			{
				// Any flag change, even one that leaves the Carre factory bit as it was, also
				// notifies UseCarreFactory, since that property is derived from these bits.
				if (_xFlags != value)
				{
					_xFlags = value;
					NotifyPropertyChanged("xFlags");
					NotifyPropertyChanged("UseCarreFactory");
				}
			}
		}

		/// <summary>
		/// Not a DataMember; it is only a view over xFlags, so its value is persisted through
		/// xFlags alone.
		/// </summary>
		public bool UseCarreFactory
		{
			get
			{
				return SupplierFlagsHelper.UseCarreFactory((ESupplierFlags)xFlags);
			}
			set
			{
				// Writing through the xFlags setter, rather than the field, makes the change raise
				// both notifications and skip them when the bit already had the requested value.
				this.xFlags = (int)SupplierFlagsHelper.SetUseCarreFactory((ESupplierFlags)this.xFlags, value);
			}
		}



		private string _CarreFactoryConfigString;
		[DataMember]
		public string CarreFactoryConfigString
		{
			get { return _CarreFactoryConfigString; }
			set
			{
				// Clearing the cache after the notifications means the next read of
				// CarreFactoryConfig parses the new string instead of returning the old object.
				if (_CarreFactoryConfigString != value)
				{
					_CarreFactoryConfigString = value;
					NotifyPropertyChanged("CarreFactoryConfigString");
					NotifyPropertyChanged("CarreFactoryConfig");

					_CarreFactoryConfig = null;
				}
			}
		}

		/// <summary>
		/// Cache for the parsed configuration; it is not serialized and is rebuilt from
		/// CarreFactoryConfigString on the first read after a reset.
		/// </summary>
		private CarreFactoryConfig _CarreFactoryConfig;
		/// <summary>
		/// Read-only, so edits made to the returned object stay in the cache and are not written
		/// back to CarreFactoryConfigString by this class.
		/// </summary>
		public CarreFactoryConfig CarreFactoryConfig
		{
			get
			{
				// Parsing happens lazily here, so a supplier whose configuration is never read
				// never parses its string.
				if (_CarreFactoryConfig == null)
				{
					_CarreFactoryConfig = CarreFactoryConfig.Deserialize(CarreFactoryConfigString);
				}

				return _CarreFactoryConfig;
			}
		}




		#endregion

	}
}
