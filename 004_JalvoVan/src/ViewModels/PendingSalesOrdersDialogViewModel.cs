namespace JalvoVan.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Brimera.Objects;
    using JalvoVan.Models;
    using JalvoVan.ViewModels.Base;
    using Xamarin.Forms;

    /// <summary>
    /// Dialog listing the orders in progress, read from the server, to pick one (cash-in, note
    /// printing). The order is picked in the list, by its table or order name typed on the keypad,
    /// or on the floor plan. It answers OK with OkSalesOrder (null when a new order is asked for).
    /// </summary>
    public class PendingSalesOrdersDialogViewModel : DialogViewModelBase<PendingSalesOrdersDialogViewModel>
    {
        private SalesOrder[] _Items;
        private List<SalesOrder> _FilteredItems = new List<SalesOrder>();
        private SalesOrder _SelectedSalesOrder;
        private SalesOrder _OkSalesOrder;
        private SalesType _SalesType;
        private string _Group;
        private string _Value;
        private bool _Me;
        private bool _IsOrderedByName;
        private bool _IsNewEnabled;
        private bool _IsMapEnabled;
        private bool _IsOfflineMode;
        private bool _IsNumberPanVisible = true;

        public PendingSalesOrdersDialogViewModel()
        {
            Title = "COMMANDES EN COURS";
        }

        public override async Task InitializeAsync(object navigationData)
        {
            if (navigationData is PendingSalesOrdersDialogConfig config)
            {
                IsNewEnabled = config.IsNewEnabled;
                IsMapEnabled = config.IsMapEnabled;
            }

            // Same starting filters as the order list dialog: my orders first as set, and the
            // saved square only when OrderMode is 0.
            _Me = SettingsService.ShowMySalesOrdersFirst;
            if (SettingsService.OrderMode == 0)
                _Group = SettingsService.DefaultGroup;

            // The letter keys are those of the default sales type.
            _SalesType = ASSalesTypeManager.GetDefaultSalesType();
            OnPropertyChanged(string.Empty);

            await LoadAsync();
        }

        #region Properties

        /// <summary>
        /// Every active order read from the server (or handed back by the floor plan).
        /// </summary>
        public SalesOrder[] Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value, "", RefreshFilteredItems); }
        }

        public List<SalesOrder> FilteredItems
        {
            get { return _FilteredItems; }
            private set { SetProperty(ref _FilteredItems, value); }
        }

        public int FilteredCount
        {
            get { return FilteredItems.Count; }
        }

        public SalesOrder SelectedSalesOrder
        {
            get { return _SelectedSalesOrder; }
            set { SetProperty(ref _SelectedSalesOrder, value); }
        }

        /// <summary>
        /// The picked order, read by the caller once the dialog answered OK.
        /// </summary>
        public SalesOrder OkSalesOrder
        {
            get { return _OkSalesOrder; }
            set { SetProperty(ref _OkSalesOrder, value); }
        }

        public string Group
        {
            get { return _Group; }
            set { SetProperty(ref _Group, value, "", RefreshFilteredItems); }
        }

        public string Value
        {
            get { return _Value; }
            set { SetProperty(ref _Value, value, "", RefreshFilteredItems); }
        }

        public bool Me
        {
            get { return _Me; }
            set { SetProperty(ref _Me, value, "", RefreshFilteredItems); }
        }

        public bool IsOrderedByName
        {
            get { return _IsOrderedByName; }
            set { SetProperty(ref _IsOrderedByName, value, "", RefreshFilteredItems); }
        }

        public bool IsNewEnabled
        {
            get { return _IsNewEnabled; }
            set { SetProperty(ref _IsNewEnabled, value); }
        }

        public bool IsMapEnabled
        {
            get { return _IsMapEnabled; }
            set { SetProperty(ref _IsMapEnabled, value); }
        }

        public bool IsOfflineMode
        {
            get { return _IsOfflineMode; }
            set { SetProperty(ref _IsOfflineMode, value); }
        }

        public bool IsNumberPanVisible
        {
            get { return _IsNumberPanVisible; }
            set { SetProperty(ref _IsNumberPanVisible, value); }
        }

        public string OKText => "OK";

        public string Letter1 => SalesOrderListHolder.GetLetter(_SalesType, 0);
        public string Letter2 => SalesOrderListHolder.GetLetter(_SalesType, 1);
        public string Letter3 => SalesOrderListHolder.GetLetter(_SalesType, 2);
        public string Letter4 => SalesOrderListHolder.GetLetter(_SalesType, 3);
        public string Letter5 => SalesOrderListHolder.GetLetter(_SalesType, 4);

        #endregion

        #region Commands

        public ICommand CancelCommand => new Command(() =>
        {
            if (Callback != null)
                Callback(false, this);
            else
                NavigationService.CloseDialogAsync(false);
        });

        /// <summary>
        /// Answers OK with no order: the caller creates a new one.
        /// </summary>
        public ICommand NewCommand => new Command(() =>
        {
            OkSalesOrder = null;
            Ok();
        });

        public ICommand RefreshCommand => new Command(async () =>
        {
            await LoadAsync();
        });

        /// <summary>
        /// The check boxes' events; the bound properties already refilter when they change, so
        /// whichever comes first the list ends up filtered.
        /// </summary>
        public ICommand OrderByNameCheckedChangedCommand => new Command(RefreshFilteredItems);

        public ICommand MeCheckedChangedCommand => new Command(RefreshFilteredItems);

        /// <summary>
        /// An order tapped in the list.
        /// </summary>
        public ICommand OkCommand => new Command(() =>
        {
            if (SelectedSalesOrder == null)
                return;
            OkSalesOrder = SelectedSalesOrder;
            Ok();
        });

        public ICommand CharCommand => new Command<string>((c) =>
        {
            Value += c;
        });

        public ICommand ResetCharCommand => new Command(() =>
        {
            Value = String.Empty;
        });

        /// <summary>
        /// Looks the typed value up among the order names: one order is picked at once; several
        /// leave the list (filtered on the value) for the user to pick one.
        /// </summary>
        public ICommand OkFromValueCommand => new Command(() =>
        {
            if (string.IsNullOrEmpty(Value))
            {
                DialogService.ShowToastAsync("N° de table requis", 1);
                return;
            }

            var salesOrders = (Items ?? new SalesOrder[0]).Where(it => it.Name == Value).ToArray();

            if (salesOrders.Length == 1)
            {
                OkSalesOrder = salesOrders[0];
                Ok();
            }
            else if (salesOrders.Length > 1)
            {
                IsNumberPanVisible = false;
                RefreshFilteredItems();
                DialogService.ShowToastAsync("Choisir une commande", 2);
            }
            else if (IsNewEnabled)
            {
                NewCommand.Execute(null);
            }
            else
            {
                DialogService.ShowToastAsync("Aucune commande en cours pour " + Value, 2);
            }
        });

        /// <summary>
        /// Squares are the distinct groups of the cached sales locations; the choice is saved as
        /// the default square.
        /// </summary>
        public ICommand SelectGroupCommand => new Command(() =>
        {
            var groups = Appx.Ref.SalesLocationItems.SalesLocationItemCache.GetInstances().Select(it => it.Group).Distinct().OrderBy(it => it).ToList();
            var gro = groups.Select(it => new ChoiceItem { Value = it, Name = it }).ToList();
            NavigationService.ShowChoiceDialogAsync("CHOIX", "Choisir un carré", gro, Group, (dialogResult, choice) =>
            {
                NavigationService.CloseDialogAsync(true);
                if (dialogResult == true)
                {
                    Group = choice.Value ?? String.Empty;
                    SettingsService.DefaultGroup = Group;
                }
            }, true);
        });

        /// <summary>
        /// Opens the floor plan on the orders already read. A table is handled as its name typed
        /// on the keypad; an order is picked at once.
        /// </summary>
        public ICommand MapCommand => new Command(async () =>
        {
            IsBusy = true;
            await NavigationService.ShowDialogAsync<SalesOrderMapDrawingDialogViewModel>(new SalesOrderMapDrawingDialogConfig { ActiveSalesOrders = Items }, async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);

                if (dialogResult == true)
                {
                    if (vm.ActiveSalesOrders != null)
                        Items = vm.ActiveSalesOrders;

                    if (vm.SelectedSalesLocationObject is SalesLocationItemResult obj)
                    {
                        Value = obj.Name;
                        OkFromValueCommand.Execute(null);
                    }
                    else if (vm.SelectedSalesLocationObject is SalesOrderResult soRes)
                    {
                        OkSalesOrder = soRes.SalesOrder;
                        Ok();
                    }
                }
            }, false);
            IsBusy = false;
        });

        #endregion

        #region Methods

        /// <summary>
        /// Reads the active orders from the server; a failure shows the offline mode with its
        /// reload button.
        /// </summary>
        private async Task LoadAsync()
        {
            IsBusy = true;
            try
            {
                Items = await ASSalesOrderManager.GetActiveSalesOrdersAsync() ?? new SalesOrder[0];
                IsOfflineMode = false;
            }
            catch (Exception)
            {
                IsOfflineMode = true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void RefreshFilteredItems()
        {
            FilteredItems = SalesOrderListHolder.Filter(Items, null, Group, Value, Me, IsOrderedByName);
            OnPropertyChanged(nameof(FilteredCount));
        }

        private void Ok()
        {
            if (Callback != null)
                Callback(true, this);
            else
                NavigationService.CloseDialogAsync(true);
        }

        #endregion
    }
}
