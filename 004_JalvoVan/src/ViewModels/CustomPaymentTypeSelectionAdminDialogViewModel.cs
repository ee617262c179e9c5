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
    /// Dialog choosing the payment types offered at cash-in. CustomPaymentTypes is a
    /// comma-separated list of payment type codes (ASPaymentTypeManager.GetCustomPaymentTypes),
    /// offered in that order; empty means every usable type. The codes are kept in the order they
    /// were switched on; ValidCommand saves them, the back button leaves the setting unchanged.
    /// </summary>
    public class CustomPaymentTypeSelectionAdminDialogViewModel : DialogViewModelBase<CustomPaymentTypeSelectionAdminDialogViewModel>
    {
        readonly List<string> _SelectedCodes = new List<string>();

        public CustomPaymentTypeSelectionAdminDialogViewModel()
        {
            Title = "Types de paiement";
        }

        ObservableCollection<SelectableNameItem> _Items;
        public ObservableCollection<SelectableNameItem> Items
        {
            get => _Items;
            set => SetProperty(ref _Items, value);
        }

        string _CustomPaymentTypes;
        /// <summary>
        /// The value ValidCommand will store, shown while the switches change.
        /// </summary>
        public string CustomPaymentTypes
        {
            get => _CustomPaymentTypes;
            set => SetProperty(ref _CustomPaymentTypes, value);
        }

        /// <summary>
        /// The usable active payment types (the only ones GetCustomPaymentTypes keeps), known only
        /// once the configuration is loaded: the stored ones first, in their stored order and
        /// switched on, then the others.
        /// </summary>
        public override void OnAppearing()
        {
            _SelectedCodes.Clear();
            var items = new List<SelectableNameItem>();
            if (Appx.IsConfigObjectLoaded)
            {
                var codes = ASPaymentTypeManager.GetUsablePaymentTypes(true).Where(it => it != null).Select(it => it.Type).ToList();
                var stored = (SettingsService.CustomPaymentTypes ?? string.Empty).Split(',');
                foreach (var code in stored)
                {
                    if (codes.Contains(code) && !_SelectedCodes.Contains(code))
                    {
                        _SelectedCodes.Add(code);
                        items.Add(new SelectableNameItem { Code = code, Name = PaymentType.GetPaymentTypeLabel(code), IsSelected = true });
                    }
                }
                foreach (var code in codes.Where(it => !_SelectedCodes.Contains(it)))
                    items.Add(new SelectableNameItem { Code = code, Name = PaymentType.GetPaymentTypeLabel(code) });
            }
            foreach (var item in items)
                item.PropertyChanged += Item_PropertyChanged;
            Items = new ObservableCollection<SelectableNameItem>(items);
            CustomPaymentTypes = string.Join(",", _SelectedCodes);
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(SelectableNameItem.IsSelected)) return;
            var item = (SelectableNameItem)sender;
            _SelectedCodes.Remove(item.Code);
            if (item.IsSelected) _SelectedCodes.Add(item.Code);
            CustomPaymentTypes = string.Join(",", _SelectedCodes);
        }

        public ICommand ValidCommand => new Command(() =>
        {
            SettingsService.CustomPaymentTypes = CustomPaymentTypes;
            Callback?.Invoke(true, this);
        });
    }
}
