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
    /// Floor plan: the rooms (Appx SalesLocations) and, for the selected room, its tables drawn at
    /// their positions with the active orders on them. A table tap answers OK with a
    /// SalesLocationItemResult in SelectedSalesLocationObject; ActiveSalesOrders holds the orders
    /// the plan was drawn with, so the caller need not read them again.
    /// </summary>
    public class SalesOrderMapDrawingDialogViewModel : DialogViewModelBase<SalesOrderMapDrawingDialogViewModel>
    {
        private List<SalesLocationHolder> _SalesLocationHolders = new List<SalesLocationHolder>();
        private SalesLocation _SelectedSalesLocation;
        private SalesOrder[] _ActiveSalesOrders;
        private List<SalesLocationObject> _SalesLocationObjects = new List<SalesLocationObject>();
        private bool _IsPortrait;
        private object _SelectedSalesLocationObject;

        public SalesOrderMapDrawingDialogViewModel()
        {
            Title = "PLAN DE SALLE";
        }

        /// <summary>
        /// The config is optional: without orders they are read from the server, without a room
        /// the one at the DefaultSalesLocationIndex setting (else the first) is shown.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            var config = navigationData as SalesOrderMapDrawingDialogConfig;

            var salesLocations = (Appx.Ref.SalesLocations ?? new SalesLocation[0]).OrderBy(it => it.OrderIndex).ToList();
            SalesLocationHolders = salesLocations.Select(it => new SalesLocationHolder(it)).ToList();

            if (config != null && config.ActiveSalesOrders != null)
                ActiveSalesOrders = config.ActiveSalesOrders;
            else
                await LoadAsync();

            var index = SettingsService.DefaultSalesLocationIndex;
            if (config != null && config.SelectedSalesLocation != null)
                SelectedSalesLocation = config.SelectedSalesLocation;
            else if (index >= 0 && index < salesLocations.Count)
                SelectedSalesLocation = salesLocations[index];
            else
                SelectedSalesLocation = salesLocations.FirstOrDefault();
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

        /// <summary>
        /// The tables of the selected room.
        /// </summary>
        public List<SalesLocationObject> SalesLocationObjects
        {
            get { return _SalesLocationObjects; }
            private set { SetProperty(ref _SalesLocationObjects, value); }
        }

        /// <summary>
        /// Set by the view from its size; in portrait the tables take their alternate position.
        /// </summary>
        public bool IsPortrait
        {
            get { return _IsPortrait; }
            set { SetProperty(ref _IsPortrait, value, "", RefreshSalesLocationObjects); }
        }

        /// <summary>
        /// True when every table has an alternate position, so the plan can also be shown in
        /// portrait; otherwise the view keeps the screen in landscape.
        /// </summary>
        public bool IsPortraitAllowed
        {
            get
            {
                var items = Appx.Ref.SalesLocationItems.SalesLocationItemCache.GetInstances().ToList();
                return items.Count > 0 && items.All(it => it.AltLeft1.HasValue && it.AltTop1.HasValue);
            }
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

        public ICommand SalesLocationHolderTouchedCommand => new Command<SalesLocationHolder>((holder) =>
        {
            if (holder != null)
                SelectedSalesLocation = holder.SalesLocation;
        });

        public ICommand SaleLocationObjectTouchedCommand => new Command<SalesLocationObject>((salesLocationObject) =>
        {
            if (salesLocationObject == null)
                return;
            SelectedSalesLocationObject = salesLocationObject.ToSalesLocationItemResult();
            if (Callback != null)
                Callback(true, this);
            else
                NavigationService.CloseDialogAsync(true);
        });

        public ICommand RefreshCommand => new Command(async () =>
        {
            await LoadAsync();
        });

        public ICommand CancelCommand => new Command(() =>
        {
            if (Callback != null)
                Callback(false, this);
            else
                NavigationService.CloseDialogAsync(false);
        });

        #endregion

        #region Methods

        /// <summary>
        /// Reads the active orders from the server; on failure the plan shows every table free.
        /// </summary>
        private async Task LoadAsync()
        {
            IsBusy = true;
            try
            {
                ActiveSalesOrders = await ASSalesOrderManager.GetActiveSalesOrdersAsync() ?? new SalesOrder[0];
            }
            catch (Exception)
            {
                DialogService.ShowToastAsync("Commandes en cours non disponibles", 2);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void RefreshSalesLocationObjects()
        {
            SalesLocationObjects = SalesLocationObject.GetSalesLocationObjects(SelectedSalesLocation, ActiveSalesOrders, IsPortrait);
        }

        #endregion
    }
}
