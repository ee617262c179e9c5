/*
 * Loads closed sales orders and their payments from the server, keeps the full arrays, and builds
 * the displayed lists and totals from them using the Me and ThisMachine switches. InitializeAsync
 * seeds the switches from settings and calls RefreshAsync, which fetches both arrays and then
 * calls RefreshFilteredItems. Toggling a switch calls RefreshFilteredItems alone, with no new
 * fetch. Both print commands first open the printer picker through SelectReceiptPrinter, which
 * runs the given print step under IsBusy and turns its exceptions into toasts.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using JalvoVan.Views.Orders;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Ventes clôturées et leurs règlements (section Sales ou CashIn), limités à l'utilisateur
    /// (Me) et/ou à cette machine (ThisMachine) ; réimpression d'un ticket et impression du
    /// rapport des ventes clôturées.
    /// </summary>
    public class ClosedSalesOrdersDialogViewModel : DialogViewModelBase<ClosedSalesOrdersDialogViewModel>
    {
        /// <summary>
        /// Both arrays start empty, so RefreshFilteredItems can run before the first fetch, or
        /// after a failed one, without null checks.
        /// </summary>
        private SalesOrder[] _ClosedSalesOrders = new SalesOrder[0];
        private SalesOrderPayment[] _ClosedSalesOrderPayments = new SalesOrderPayment[0];
        private EClosedSalesOrdersDialogSection _Section;
        private bool _Me;
        private bool _ThisMachine;
        private ObservableCollection<SalesOrder> _SalesOrders;
        private ObservableCollection<SalesOrderPayment> _SalesOrderPayments;
        private SalesOrder _SelectedSalesOrder;
        private decimal _TotalSales;
        private decimal _TotalPayments;

        public ClosedSalesOrdersDialogViewModel()
        {
            Title = "Ventes clôturées";
        }

        public override async Task InitializeAsync(object navigationData)
        {
            // The backing fields are set instead of Me and ThisMachine, so no filtering runs on
            // the still empty arrays; RefreshAsync filters once after loading.
            _Me = SettingsService.ShowMyClosedSalesOrdersFirst;
            _ThisMachine = SettingsService.ShowThisMachineClosedSalesOrdersFirst;
            await RefreshAsync();
        }

        #region Properties

        public EClosedSalesOrdersDialogSection Section
        {
            get { return _Section; }
            set
            {
                SetProperty(ref _Section, value);
                // IsSalesSection and IsCashInSection are computed from Section, so their change is
                // raised by hand each time Section is set.
                OnPropertyChanged(nameof(IsSalesSection));
                OnPropertyChanged(nameof(IsCashInSection));
            }
        }

        public bool IsSalesSection => Section == EClosedSalesOrdersDialogSection.Sales;

        public bool IsCashInSection => Section == EClosedSalesOrdersDialogSection.CashIn;

        public bool Me
        {
            get { return _Me; }
            // RefreshFilteredItems is passed as the change callback, so switching re-filters the
            // arrays already loaded without calling the server.
            set { SetProperty(ref _Me, value, "", RefreshFilteredItems); }
        }

        public bool ThisMachine
        {
            get { return _ThisMachine; }
            set { SetProperty(ref _ThisMachine, value, "", RefreshFilteredItems); }
        }

        public ObservableCollection<SalesOrder> SalesOrders
        {
            get { return _SalesOrders; }
            set { SetProperty(ref _SalesOrders, value); }
        }

        public ObservableCollection<SalesOrderPayment> SalesOrderPayments
        {
            get { return _SalesOrderPayments; }
            set { SetProperty(ref _SalesOrderPayments, value); }
        }

        public SalesOrder SelectedSalesOrder
        {
            get { return _SelectedSalesOrder; }
            set { SetProperty(ref _SelectedSalesOrder, value); }
        }

        public decimal TotalSales
        {
            get { return _TotalSales; }
            set { SetProperty(ref _TotalSales, value); }
        }

        public decimal TotalPayments
        {
            get { return _TotalPayments; }
            set { SetProperty(ref _TotalPayments, value); }
        }

        #endregion

        private async Task RefreshAsync()
        {
            try
            {
                IsBusy = true;
                // Both calls get the same default filter; narrowing to the user or the machine is
                // done locally in RefreshFilteredItems.
                var filter = new ClosedSalesOrderFilter();
                // A null answer becomes an empty array; if a call throws, its array keeps what it
                // held before.
                _ClosedSalesOrders = await ASSalesOrderManager.GetClosedSalesOrdersAsync(filter) ?? new SalesOrder[0];
                _ClosedSalesOrderPayments = await ASSalesOrderManager.GetClosedSalesOrderPaymentsAsync(filter) ?? new SalesOrderPayment[0];
            }
            catch (Exception exc)
            {
                await DialogService.ShowToastAsync("Impossible de charger les ventes clôturées. " + exc.Message, 2);
            }
            finally
            {
                IsBusy = false;
            }
            // This runs after the finally block, so the lists and totals are rebuilt even when
            // loading failed.
            RefreshFilteredItems();
        }

        /// <summary>
        /// Les règlements suivent les ventes retenues.
        /// </summary>
        private void RefreshFilteredItems()
        {
            var userLogin = ASUserManager.GetCurrentUserLogin();
            var posMachineName = ASPosMachineManager.GetCurrentPosMachineName();
            // A switch that is off lets every order through on its side. For example, Me on and
            // ThisMachine off keeps the orders closed by the current login on any machine.
            var salesOrders = _ClosedSalesOrders.Where(it => (!Me || it.ClosedUserLogin == userLogin) && (!ThisMachine || it.ClosedPosMachineName == posMachineName)).ToList();
            var salesOrderIds = salesOrders.Select(it => it.SalesOrderId).ToList();
            SalesOrders = new ObservableCollection<SalesOrder>(salesOrders);
            // A payment is kept only when its SalesOrderId belongs to a kept order, so payments of
            // filtered-out orders drop out with them.
            SalesOrderPayments = new ObservableCollection<SalesOrderPayment>(_ClosedSalesOrderPayments.Where(it => salesOrderIds.Contains(it.SalesOrderId)));
            // Totals are taken over the filtered lists: two kept orders with TotalDue 10.50 and
            // 4.50 give TotalSales 15.00.
            TotalSales = SalesOrders.Sum(it => it.TotalDue);
            TotalPayments = SalesOrderPayments.Sum(it => it.TotalValue);
        }

        #region Commands

        public ICommand ShowSalesCommand => new Command(() => Section = EClosedSalesOrdersDialogSection.Sales);

        public ICommand ShowCashInCommand => new Command(() => Section = EClosedSalesOrdersDialogSection.CashIn);

        public ICommand RefreshCommand => new Command(async () => await RefreshAsync());

        /// <summary>
        /// Réimprime le ticket de la vente (paramètre, sinon la vente sélectionnée) sur l'imprimante
        /// ticket choisie ; sur l'imprimante intégrée, le serveur renvoie le ticket à imprimer ici.
        /// </summary>
        public ICommand RePrintReceiptCommand => new Command<SalesOrder>((salesOrder) =>
        {
            salesOrder = salesOrder ?? SelectedSalesOrder;
            if (salesOrder == null)
            {
                DialogService.ShowToastAsync("Choisir une vente", 1);
                return;
            }
            // The print step runs only after a printer is picked and the picker answers true.
            SelectReceiptPrinter(async (sharedPrinterId) =>
            {
                var result = await ASSalesOrderManager.RePrintReceiptAsync(salesOrder, sharedPrinterId);
                // The local print happens only when the server sets the flag and sends at least
                // one line; a null list makes the ?. comparison false.
                if (result.WithMobileReceiptTextItems && result.ResultReceiptTextItems?.Count > 0)
                    await new _EmbeddedPrintViewModel(result.ResultReceiptTextItems, this).RunTask();
                await DialogService.ShowToastAsync("Ticket " + salesOrder.DisplayName + " envoyé à l'impression", 2);
            });
        });

        public ICommand PrintReportCommand => new Command(() =>
        {
            SelectReceiptPrinter(async (sharedPrinterId) =>
            {
                // The report gets a new default filter, so the Me and ThisMachine switches do not
                // narrow it.
                var result = await ASSalesOrderManager.ClosedSalesOrderReportPrintAsync(new ClosedSalesOrderFilter(), sharedPrinterId);
                if (result.WithReportTextItems && result.ResultReportTextItems?.Count > 0)
                    await new _EmbeddedPrintViewModel(result.ResultReportTextItems, this).RunTask();
                await DialogService.ShowToastAsync("Rapport envoyé à l'impression", 2);
            });
        });

        private void SelectReceiptPrinter(Func<string, Task> print)
        {
            var vm = new _SelectReceiptPrinterViewModel();
            vm.RunWorkFlow(async (result) =>
            {
                // A false answer from the picker ends here without printing and without touching
                // IsBusy.
                if (!result)
                    return;
                try
                {
                    IsBusy = true;
                    // SharedPrinterId is read from the picker after it answers. An exception from
                    // the server call or from the local print lands in the catch below.
                    await print(vm.SharedPrinterId);
                }
                catch (Exception exc)
                {
                    await DialogService.ShowToastAsync("Echec impression. " + exc.Message, 2);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        public ICommand CancelCommand => new Command(() =>
        {
            // With a callback, the caller decides how the dialog closes; without one, it is closed
            // through the navigation service, and that call is not awaited.
            if (Callback != null)
                Callback(false, this);
            else
                NavigationService.CloseDialogAsync(false);
        });

        #endregion
    }
}
