/*
 * Describes a labelled rectangle: group, name, image source, two pairs of colour strings, a
 * description, and an integer width and height, all serialized as data members. Every setter
 * follows one pattern. It stores the value and calls the inherited NotifyPropertyChanged with the
 * property's name, but only when the new value differs from the stored one, so assigning an equal
 * value raises nothing.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization; 

namespace Brimera.Objects
{
	[DataContract()]
	public class RectangleItem : BaseObject
	{
		public RectangleItem()
		{			
		}
		
		#region Propriétés

		private string _GroupName;
		[DataMember()]
		public string GroupName
		{
			get { return _GroupName; }
			set
			{
				// Strings compare by value here, so setting the same text again, or null over
				// null, sends no notification.
				if (_GroupName != value)
				{
					_GroupName = value;
					NotifyPropertyChanged("GroupName");
				}
			}
		}

		private string _Name;
		[DataMember()]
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

		/// <summary>
		/// The image source is kept as a plain string; nothing in this class checks or loads it.
		/// </summary>
		private string _ImageSource;
		[DataMember()]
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
		[DataMember()]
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
		[DataMember()]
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

		private string _AltBackColor;
		[DataMember()]
		public string AltBackColor
		{
			get { return _AltBackColor; }
			set
			{
				if (_AltBackColor != value)
				{
					_AltBackColor = value;
					NotifyPropertyChanged("AltBackColor");
				}
			}
		}

		private string _AltForeColor;
		[DataMember()]
		public string AltForeColor
		{
			get { return _AltForeColor; }
			set
			{
				if (_AltForeColor != value)
				{
					_AltForeColor = value;
					NotifyPropertyChanged("AltForeColor");
				}
			}
		}

		private string _Description;
		[DataMember()]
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

		/// <summary>
		/// Width and Height are 0 until set; no range check is applied, so zero or negative sizes
		/// are stored as given.
		/// </summary>
		private int _Width;
		[DataMember()]
		public int Width
		{
			get { return _Width; }
			set
			{
				if (_Width != value)
				{
					_Width = value;
					NotifyPropertyChanged("Width");
				}
			}
		}

		private int _Height;
		[DataMember()]
		public int Height
		{
			get { return _Height; }
			set
			{
				if (_Height != value)
				{
					_Height = value;
					NotifyPropertyChanged("Height");
				}
			}
		}
		#endregion
	}
}
