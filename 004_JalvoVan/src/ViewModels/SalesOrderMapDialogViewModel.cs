/*
 * Shows the rooms and, for the selected room, either tappable table tiles or the list of active
 * orders, then returns the tapped choice to whoever opened it. InitializeAsync builds the room
 * holders sorted by OrderIndex, loads the active orders and then selects a default room. The
 * setters of SelectedSalesLocation and ActiveSalesOrders both pass RefreshSalesLocationObjects to
 * SetProperty, so the tiles follow either value. A table tap or OkCommand stores the answer before
 * Ok reports true through Callback or closes the dialog; CancelCommand reports false the same way.
 */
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
    /// Map as tiles: the rooms, and either the tables of the selected room (Grid section) or the
    /// list of the active orders (List section). A table answers OK with a SalesLocationItemResult,
    /// an order with a SalesOrderResult, in SelectedSalesLocationObject.
    /// </summary>
    public class SalesOrderMapDialogViewModel : DialogViewModelBase<SalesOrderMapDialogViewModel>
    {
        private List<SalesLocationHolder> _SalesLocationHolders = new List<SalesLocationHolder>();
        private SalesLocation _SelectedSalesLocation;
        private SalesOrder[] _ActiveSalesOrders;
        private List<SalesLocationObject> _SalesLocationObjects = new List<SalesLocationObject>();
        private ESalesOrderMapDialogSection _Section = ESalesOrderMapDialogSection.Grid;
        private SalesOrder _SelectedSalesOrder;
        private object _SelectedSalesLocationObject;

        public SalesOrderMapDialogViewModel()
        {
            Title = "PLAN DE SALLE";
        }

        /// <summary>
        /// Shows the room at the DefaultSalesLocationIndex setting (else the first) with the
        /// active orders read from the server.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            // A null SalesLocations gives an empty list, and sorting by OrderIndex means the
            // DefaultSalesLocationIndex setting counts positions in this order.
            var salesLocations = (Appx.Ref.SalesLocations ?? new SalesLocation[0]).OrderBy(it => it.OrderIndex).ToList();
            SalesLocationHolders = salesLocations.Select(it => new SalesLocationHolder(it)).ToList();

            // The orders load before a room is chosen, so the refresh triggered by the room
            // selection below already sees them.
            await LoadAsync();

            var index = SettingsService.DefaultSalesLocationIndex;
            // With three rooms, an index of 2 picks the third room, while 5 or -1 falls back to
            // the first; with no rooms the selection is null.
            SelectedSalesLocation = index >= 0 && index < salesLocations.Count ? salesLocations[index] : salesLocations.FirstOrDefault();
        }

        #region Properties

        public List<SalesLocationHolder> SalesLocationHolders
        {
            get { return _SalesLocationHolders; }
            set { SetProperty(ref _SalesLocationHolders, value); }
        }

        public SalesLocation SelectedSalesLocation
        {
            get { return _SelectedSalesLocation; }
            set { SetProperty(ref _SelectedSalesLocation, value, "", RefreshSalesLocationObjects); }
        }

        public SalesOrder[] ActiveSalesOrders
        {
            get { return _ActiveSalesOrders; }
            set { SetProperty(ref _ActiveSalesOrders, value, "", RefreshSalesLocationObjects); }
        }

        public List<SalesLocationObject> SalesLocationObjects
        {
            get { return _SalesLocationObjects; }
            private set { SetProperty(ref _SalesLocationObjects, value); }
        }

        public ESalesOrderMapDialogSection Section
        {
            get { return _Section; }
            // An empty property name is the INotifyPropertyChanged convention for "all properties
            // changed", which lets bindings on the computed IsListSection and IsGridSection update
            // too.
            set { SetProperty(ref _Section, value, ""); }
        }

        public bool IsListSection => Section == ESalesOrderMapDialogSection.List;

        public bool IsGridSection => Section == ESalesOrderMapDialogSection.Grid;

        public SalesOrder SelectedSalesOrder
        {
            get { return _SelectedSalesOrder; }
            set { SetProperty(ref _SelectedSalesOrder, value); }
        }

        /// <summary>
        /// The answer: a SalesLocationItemResult for a table, or a SalesOrderResult for an order.
        /// </summary>
        public object SelectedSalesLocationObject
        {
            get { return _SelectedSalesLocationObject; }
            set { SetProperty(ref _SelectedSalesLocationObject, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Tapping a room always switches back to the grid, so its tables show even when the list
        /// section was open.
        /// </summary>
        public ICommand SalesLocationHolderTouchedCommand => new Command<SalesLocationHolder>((holder) =>
        {
            if (holder != null)
            {
                SelectedSalesLocation = holder.SalesLocation;
                Section = ESalesOrderMapDialogSection.Grid;
            }
        });

        public ICommand SaleLocationObjectTouchedCommand => new Command<SalesLocationObject>((salesLocationObject) =>
        {
            if (salesLocationObject == null)
                return;
            // The answer must be stored before Ok runs, because the opener reads
            // SelectedSalesLocationObject inside its callback.
            SelectedSalesLocationObject = salesLocationObject.ToSalesLocationItemResult();
            Ok();
        });

        /// <summary>
        /// An order tapped in the list section.
        /// </summary>
        public ICommand OkCommand => new Command(() =>
        {
            // With no order selected, the command does nothing and the dialog stays open.
            if (SelectedSalesOrder == null)
                return;
            SelectedSalesLocationObject = new SalesOrderResult { SalesOrder = SelectedSalesOrder };
            Ok();
        });

        public ICommand ToggleSectionCommand => new Command(() =>
        {
            Section = IsListSection ? ESalesOrderMapDialogSection.Grid : ESalesOrderMapDialogSection.List;
        });

        public ICommand RefreshCommand => new Command(async () =>
        {
            await LoadAsync();
        });

        public ICommand CancelCommand => new Command(() =>
        {
            // When a Callback is set, the opener handles the result and the closing; otherwise the
            // dialog closes itself.
            if (Callback != null)
                Callback(false, this);
            else
                NavigationService.CloseDialogAsync(false);
        });

        #endregion

        #region Methods

        private void Ok()
        {
            // Reports the answer the same way as CancelCommand, but with true, after the commands
            // have set SelectedSalesLocationObject.
            if (Callback != null)
                Callback(true, this);
            else
                NavigationService.CloseDialogAsync(true);
        }

        /// <summary>
        /// Reads the active orders from the server; on failure the tables show free.
        /// </summary>
        private async Task LoadAsync()
        {
            IsBusy = true;
            try
            {
                // A null server answer becomes an empty array so the refresh gets no orders
                // instead of null. On an exception, ActiveSalesOrders keeps its previous value,
                // which is null on the first load.
                ActiveSalesOrders = await ASSalesOrderManager.GetActiveSalesOrdersAsync() ?? new SalesOrder[0];
            }
            catch (Exception)
            {
                DialogService.ShowToastAsync("Commandes en cours non disponibles", 2);
            }
            finally
            {
                // Runs on success and failure alike, so the busy state always ends.
                IsBusy = false;
            }
        }

        private void RefreshSalesLocationObjects()
        {
            // The drawing dialog passes its portrait flag in this position; false here keeps the
            // standard table positions.
            SalesLocationObjects = SalesLocationObject.GetSalesLocationObjects(SelectedSalesLocation, ActiveSalesOrders, false);
        }

        #endregion
    }
}
