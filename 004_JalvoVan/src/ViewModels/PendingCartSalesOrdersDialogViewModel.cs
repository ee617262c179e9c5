/*
 * Shows the online cart orders passed in through PendingCartSalesOrdersDialogConfig, filters them
 * by state and by text typed on the keypad, and answers OK with the chosen order in OkSalesOrder.
 * InitializeAsync stores the array and builds Items from it. Each later change to Value, and each
 * filter command, rebuilds Items from that stored array, so Items is always a fresh filtered copy.
 * Reject and restore call the cart manager, reload every cart from the server, then refilter
 * locally. Answers go through Callback when one is set; otherwise the dialog closes itself through
 * the navigation service.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Liste des demandes en ligne (paniers) : à accepter (en cours), acceptées (clôturées) et
    /// refusées (annulées ou périmées). Choisir une demande répond true avec OkSalesOrder ; une
    /// demande se refuse ou se restaure par les actions de la ligne.
    /// </summary>
    public class PendingCartSalesOrdersDialogViewModel : DialogViewModelBase<PendingCartSalesOrdersDialogViewModel>
    {
        /// <summary>
        /// Starts empty so RefreshFilteredItems has a source even when the navigation data carries
        /// no array.
        /// </summary>
        private SalesOrder[] _CartSalesOrders = new SalesOrder[0];
        private ObservableCollection<SalesOrder> _Items;
        private SalesOrder _SelectedSalesOrder;
        private SalesOrder _OkSalesOrder;
        /// <summary>
        /// Only orders in progress show at first; closed and cancelled ones appear once their
        /// filter is switched on.
        /// </summary>
        private bool _WithStarted = true;
        private bool _WithClosed;
        private bool _WithCanceled;
        private string _Value;
        private bool _IsNumberPanVisible;
        private bool _IsOfflineMode;

        public PendingCartSalesOrdersDialogViewModel()
        {
            Title = "Demandes";
        }

        public override Task InitializeAsync(object navigationData)
        {
            // Any other navigation data keeps the empty array, and a null array in the config is
            // replaced by an empty one.
            if (navigationData is PendingCartSalesOrdersDialogConfig)
                _CartSalesOrders = (navigationData as PendingCartSalesOrdersDialogConfig).CartSalesOrders ?? new SalesOrder[0];
            // Keypad visibility follows the setting each time the dialog is initialized.
            IsNumberPanVisible = SettingsService.ShowNumPad;
            RefreshFilteredItems();
            return Task.FromResult(true);
        }

        #region Properties

        public ObservableCollection<SalesOrder> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value); }
        }

        /// <summary>
        /// Items is null until the first refresh, so the count reads 0 before then.
        /// </summary>
        public int ItemsCount => Items == null ? 0 : Items.Count;

        public SalesOrder SelectedSalesOrder
        {
            get { return _SelectedSalesOrder; }
            set { SetProperty(ref _SelectedSalesOrder, value); }
        }

        public SalesOrder OkSalesOrder
        {
            get { return _OkSalesOrder; }
            set { SetProperty(ref _OkSalesOrder, value); }
        }

        public bool WithStarted
        {
            get { return _WithStarted; }
            set { SetProperty(ref _WithStarted, value); }
        }

        public bool WithClosed
        {
            get { return _WithClosed; }
            set { SetProperty(ref _WithClosed, value); }
        }

        public bool WithCanceled
        {
            get { return _WithCanceled; }
            set { SetProperty(ref _WithCanceled, value); }
        }

        /// <summary>
        /// Saisie du pavé : ne garde que les demandes dont le nom la contient.
        /// </summary>
        public string Value
        {
            get { return _Value; }
            // The onChanged callback refilters on each new value, so typing "1" then "2" filters
            // first on "1" and then on "12".
            set { SetProperty(ref _Value, value, "", RefreshFilteredItems); }
        }

        /// <summary>
        /// Touches lettres du pavé, celles du type de vente par défaut (voir SalesOrderListHolder.GetLetter).
        /// </summary>
        public string Letter1 => SalesOrderListHolder.GetLetter(ASSalesTypeManager.GetDefaultSalesType(), 0);
        public string Letter2 => SalesOrderListHolder.GetLetter(ASSalesTypeManager.GetDefaultSalesType(), 1);
        public string Letter3 => SalesOrderListHolder.GetLetter(ASSalesTypeManager.GetDefaultSalesType(), 2);
        public string Letter4 => SalesOrderListHolder.GetLetter(ASSalesTypeManager.GetDefaultSalesType(), 3);
        public string Letter5 => SalesOrderListHolder.GetLetter(ASSalesTypeManager.GetDefaultSalesType(), 4);

        public bool IsNumberPanVisible
        {
            get { return _IsNumberPanVisible; }
            set { SetProperty(ref _IsNumberPanVisible, value); }
        }

        /// <summary>
        /// Pas de plan de salle pour les demandes.
        /// </summary>
        public bool IsMapEnabled => false;

        /// <summary>
        /// Vrai quand la liste n'a pas pu être rechargée du serveur.
        /// </summary>
        public bool IsOfflineMode
        {
            get { return _IsOfflineMode; }
            set { SetProperty(ref _IsOfflineMode, value); }
        }

        #endregion

        /// <summary>
        /// Any one of the three marks counts: the cancelled flag, a cancel date, or the Canceled
        /// status.
        /// </summary>
        private static bool IsCanceled(SalesOrder salesOrder)
        {
            return salesOrder.IsCancelled || salesOrder.CanceledDate != null || salesOrder.Status == ESalesStatus.Canceled;
        }

        private static bool IsClosed(SalesOrder salesOrder)
        {
            return salesOrder.Status == ESalesStatus.Closed || salesOrder.ClosedDate != null;
        }

        private void RefreshFilteredItems()
        {
            // Cancellation is tested before closing, so an order that is both closed and cancelled
            // shows only under WithCanceled, and an order that is neither shows under WithStarted.
            // For example, with only WithStarted on, an order with a ClosedDate is dropped.
            var items = _CartSalesOrders.Where(it => IsCanceled(it) ? WithCanceled : IsClosed(it) ? WithClosed : WithStarted);
            if (!string.IsNullOrEmpty(Value))
                items = items.Where(it => (it.Name ?? string.Empty).Contains(Value));
            // A new collection replaces the old one. ItemsCount is computed, so it needs its own
            // change notice.
            Items = new ObservableCollection<SalesOrder>(items);
            OnPropertyChanged(nameof(ItemsCount));
        }

        #region Commands

        /// <summary>
        /// Lancée par les cases à cocher des filtres.
        /// </summary>
        public ICommand OrderByNameCheckedChangedCommand => new Command(RefreshFilteredItems);

        /// <summary>
        /// Lancée par la sélection d'une ligne (paramètre : l'argument de l'évènement).
        /// </summary>
        public ICommand ItemSelectedCommand => new Command<object>((arg) =>
        {
            // The item comes from the event arguments when they are SelectedItemChangedEventArgs;
            // otherwise SelectedSalesOrder is used. An item that is not a SalesOrder gives null,
            // and nothing happens.
            var salesOrder = arg is SelectedItemChangedEventArgs ? (arg as SelectedItemChangedEventArgs).SelectedItem as SalesOrder : SelectedSalesOrder;
            if (salesOrder != null)
                Ok(salesOrder);
        });

        public ICommand OkFromValueCommand => new Command(() =>
        {
            // Exactly one remaining order is taken at once; for example, typing "12" so that only
            // one cart is left picks that cart.
            if (Items.Count == 1)
                Ok(Items[0]);
            else if (Items.Count == 0)
                DialogService.ShowToastAsync("Aucune demande", 2);
            else
            {
                // Hiding the keypad leaves the filtered list in view so the user can pick from it.
                IsNumberPanVisible = false;
                DialogService.ShowToastAsync("Choisir une demande", 2);
            }
        });

        private void Ok(SalesOrder salesOrder)
        {
            // OkSalesOrder is set before answering so that the caller can read it in the callback.
            OkSalesOrder = salesOrder;
            // With no callback the dialog closes itself with true; that close is not awaited.
            if (Callback != null)
                Callback(true, this);
            else
                NavigationService.CloseDialogAsync(true);
        }

        public ICommand RejectCommand => new Command<SalesOrder>(async (salesOrder) =>
        {
            if (salesOrder == null)
                return;
            // The cart is refused only after the user confirms; declining leaves it as it is.
            if (!await DialogService.ShowConfirmAsync("Refuser la demande " + salesOrder.DisplayName + " ?", "Confirmation", "Refuser", "Annuler"))
                return;
            await CartActionAsync(() => ASCartManager.CancelCartAsync(salesOrder.SalesOrderId), "Demande refusée : ", "Impossible de refuser ", salesOrder);
        });

        public ICommand RestoreCommand => new Command<SalesOrder>(async (salesOrder) =>
        {
            if (salesOrder == null)
                return;
            // Unlike refusing, restoring asks for no confirmation.
            await CartActionAsync(() => ASCartManager.RestoreCartAsync(salesOrder.SalesOrderId), "Demande restaurée : ", "Impossible de restaurer ", salesOrder);
        });

        /// <summary>
        /// Shared by reject and restore. A Result of 0 counts as success and triggers a reload; a
        /// null or non-zero result shows errorMessage followed by the display name.
        /// </summary>
        private async Task CartActionAsync(Func<Task<Brimera.Dtos.CartDocumentResult>> action, string okMessage, string errorMessage, SalesOrder salesOrder)
        {
            try
            {
                IsBusy = true;
                var result = await action();
                // IsBusy is cleared before the toast, and RefreshAsync sets it again for the
                // reload.
                IsBusy = false;
                if (result != null && result.Result == 0)
                {
                    await DialogService.ShowToastAsync(okMessage + salesOrder.DisplayName, 2);
                    // The reload moves the cart to its new state, for example from in progress to
                    // the cancelled filter after a refusal.
                    await RefreshAsync();
                }
                else
                    await DialogService.ShowToastAsync(errorMessage + salesOrder.DisplayName, 2);
            }
            catch (Exception exc)
            {
                IsBusy = false;
                // RefreshAsync handles its own failures, so an exception here comes from the
                // action or a toast; its message is appended to the error text.
                await DialogService.ShowToastAsync(errorMessage + salesOrder.DisplayName + ". " + exc.Message, 2);
            }
        }

        /// <summary>
        /// Recharge toutes les demandes du serveur ; les filtres s'appliquent ensuite ici.
        /// </summary>
        private async Task RefreshAsync()
        {
            try
            {
                IsBusy = true;
                // All three states are requested so that the local filters can change without
                // another server call.
                _CartSalesOrders = await ASCartManager.GetPendingCartSalesOrdersAsync(new CartFilter()
                {
                    WithCanceled = true,
                    WithClosed = true,
                    WithStarted = true
                });
                IsOfflineMode = false;
            }
            catch (Exception)
            {
                // On failure the previous array is kept and offline mode is shown.
                IsOfflineMode = true;
            }
            finally
            {
                IsBusy = false;
            }
            // Runs after success or failure, so Items reflects whichever array is now held.
            RefreshFilteredItems();
        }

        public ICommand RefreshCommand => new Command(async () => await RefreshAsync());

        public ICommand CharCommand => new Command<string>((c) =>
        {
            // There is no length limit: each key appends. The starting value is null, and null +
            // "1" gives "1".
            Value += c;
        });

        public ICommand ResetCharCommand => new Command(() =>
        {
            Value = string.Empty;
        });

        public ICommand CancelCommand => new Command(() =>
        {
            // Cancel answers false and leaves OkSalesOrder unchanged.
            if (Callback != null)
                Callback(false, this);
            else
                NavigationService.CloseDialogAsync(false);
        });

        #endregion
    }
}
