/*
 * Queues the cash-in of a sales order as a background task after a licence check, carrying the
 * printing options given at construction. RunAsync shows a notice and returns false when the
 * licence check fails; otherwise it returns true once the task is queued.
 */
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using static JalvoVan.Models.Appx.OpData;
using JalvoVan.ViewModels.Base;
using System;
using System.Threading.Tasks;

namespace JalvoVan.Views.Orders
{
    public class _BGCashInSalesOrderToServerViewModel : ViewModelBase
    {

        private ViewModelBase _RootViewModel;
        private SalesOrder _ActiveSalesOrder;
        

        public _BGCashInSalesOrderToServerViewModel(SalesOrder activeSalesOrder, bool? printReceipt, bool? printCBTransactions, bool printProofIfClosed, string sharedPrinterId,ViewModelBase rootViewModel)
        {
            _ActiveSalesOrder = activeSalesOrder;
            _RootViewModel = rootViewModel;
            PrintReceipt =printReceipt;
            PrintCBTransactions = printCBTransactions;
            PrintProofIfClosed = printProofIfClosed;
            SharedPrinterId = sharedPrinterId;
        }

        public ViewModelBase RootViewModel
        {
            get { return _RootViewModel; }
            private set
            {
                if (_RootViewModel == value)
                    return;

                _RootViewModel = value;
                OnPropertyChanged("RootViewModel");
            }
        }

        public SalesOrder ActiveSalesOrder
        {
            get { return _ActiveSalesOrder; }
            set
            {
                _ActiveSalesOrder = value;
                OnPropertyChanged("ActiveSalesOrder");
            }
        }

        private string SharedPrinterId { get; set; }
        private bool? PrintReceipt { get; set; }
        private bool? PrintCBTransactions { get; set; }
        private bool PrintProofIfClosed { get; set; }

        public async Task<bool> RunAsync()
        {
            // When the licence check fails, the root view model's busy flag is cleared so the
            // calling screen is not left busy, and nothing is queued.
            if (!ASPosMachineManager.IsValid())
            {
                RootViewModel.IsBusy = false;
                await DialogService.ShowNotificationAsync("Licence invalide");
                return false;
            }
            // A null PrintCBTransactions is passed as false, whereas PrintReceipt is passed on
            // still nullable.
            BGTaskManager.Instance.AddTask(new BGTask_CashInOrder(ActiveSalesOrder, PrintReceipt, PrintProofIfClosed, SharedPrinterId, PrintCBTransactions ?? false,false,false));
            return true;
        }
    }
}
