using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Dialog choosing the sales types the terminal offers. DefaultSalesTypeName is a
    /// comma-separated list of sales type names (ASSalesTypeManager): the first is the default
    /// type, the whole list the types offered. The names are kept in the order they were switched
    /// on; ValidCommand saves them, the back button leaves the setting unchanged.
    /// </summary>
    public class DefaultSalesTypeAdminDialogViewModel : DialogViewModelBase<DefaultSalesTypeAdminDialogViewModel>
    {
        readonly List<string> _SelectedNames = new List<string>();

        public DefaultSalesTypeAdminDialogViewModel()
        {
            Title = "Types de vente";
        }

        ObservableCollection<SelectableNameItem> _Items;
        public ObservableCollection<SelectableNameItem> Items
        {
            get => _Items;
            set => SetProperty(ref _Items, value);
        }

        string _DefaultSalesTypeName;
        /// <summary>
        /// The value ValidCommand will store, shown while the switches change.
        /// </summary>
        public string DefaultSalesTypeName
        {
            get => _DefaultSalesTypeName;
            set => SetProperty(ref _DefaultSalesTypeName, value);
        }

        /// <summary>
        /// The sales types of the pad, known only once the configuration is loaded: the stored ones
        /// first, in their stored order and switched on, then the others.
        /// </summary>
        public override void OnAppearing()
        {
            _SelectedNames.Clear();
            var items = new List<SelectableNameItem>();
            if (Appx.IsConfigObjectLoaded)
            {
                var salesTypes = ASSalesTypeManager.GetSalesTypesForPad();
                var stored = (SettingsService.DefaultSalesTypeName ?? string.Empty).Split(',');
                foreach (var name in stored)
                {
                    if (salesTypes.Any(it => it.Name == name) && !_SelectedNames.Contains(name))
                    {
                        _SelectedNames.Add(name);
                        items.Add(new SelectableNameItem { Code = name, Name = SalesType.GetDisplayedName(name), IsSelected = true });
                    }
                }
                foreach (var salesType in salesTypes.Where(it => !_SelectedNames.Contains(it.Name)))
                    items.Add(new SelectableNameItem { Code = salesType.Name, Name = SalesType.GetDisplayedName(salesType.Name) });
            }
            foreach (var item in items)
                item.PropertyChanged += Item_PropertyChanged;
            Items = new ObservableCollection<SelectableNameItem>(items);
            DefaultSalesTypeName = string.Join(",", _SelectedNames);
        }

        /// <summary>
        /// A name switched on goes to the end of the list, so the first one switched on is the
        /// default type.
        /// </summary>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(SelectableNameItem.IsSelected)) return;
            var item = (SelectableNameItem)sender;
            _SelectedNames.Remove(item.Code);
            if (item.IsSelected) _SelectedNames.Add(item.Code);
            DefaultSalesTypeName = string.Join(",", _SelectedNames);
        }

        /// <summary>
        /// Saves the list; an empty list gives the "DIR" default of ASSalesTypeManager.
        /// </summary>
        public ICommand ValidCommand => new Command(() =>
        {
            SettingsService.DefaultSalesTypeName = DefaultSalesTypeName;
            Callback?.Invoke(true, this);
        });
    }
}
