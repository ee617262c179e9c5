/*
 * Holds the data for one sales-order button as a bindable object, built on BaseObject. Name,
 * ImageSource and Position call the inherited NotifyPropertyChanged only when the new value
 * differs from the stored one.
 */
using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    public class SalesOrderButton:BaseObject
    {
        /// <summary>
        /// Code has a plain auto-property setter that sends no change notification, so bindings are
        /// not told when it changes.
        /// </summary>
        public string Code { set; get; }

        string _Name;
        public string Name
        {
            set
            {
                // Strings are compared by value, so setting an equal string raises no
                // notification.
                if (_Name != value)
                {
                    _Name = value;
                    this.NotifyPropertyChanged(nameof(Name));
                }
            }
            get { return _Name; }
        }

        string _ImageSource;
        public string ImageSource
        {
            set
            {
                if (_ImageSource != value)
                {
                    _ImageSource = value;
                    this.NotifyPropertyChanged(nameof(ImageSource));
                }
            }
            get { return _ImageSource; }
        }

        int _Position;
        public int Position
        {
            set
            {
                if (_Position != value)
                {
                    _Position = value;
                    this.NotifyPropertyChanged(nameof(Position));
                }
            }
            get { return _Position; }
        }
    }
}
