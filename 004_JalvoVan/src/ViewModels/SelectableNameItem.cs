using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// One line of the admin selection dialogs (default sales types, custom payment types): Code
    /// is what the setting stores, Name is shown, IsSelected is bound to the line's switch.
    /// </summary>
    public class SelectableNameItem : BaseObject
    {
        public string Code { set; get; }

        public string Name { set; get; }

        bool _IsSelected;
        public bool IsSelected
        {
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    this.NotifyPropertyChanged(nameof(IsSelected));
                }
            }
            get { return _IsSelected; }
        }
    }
}
