/*
 * Hands the abandonment of an edited sales order to the background task queue and drops the
 * order's offline cached copy, reporting success without waiting for the task to run.
 */
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using System.Threading.Tasks;

namespace JalvoVan.Views.Orders
{
    public class _BGAbortLocalSalesOrderViewModel : ViewModelBase
    {
        private ViewModelBase _RootViewModel;
        private SalesOrder _ActiveSalesOrder;

        public _BGAbortLocalSalesOrderViewModel(SalesOrder activeSalesOrder, ViewModelBase rootViewModel)
        {
            _ActiveSalesOrder = activeSalesOrder;
            _RootViewModel = rootViewModel;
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

        
        public Task<bool> RunAsync()
        {
            // Queuing only schedules the abort. The cache for the order id is cleared right after,
            // so this does not wait for the task to have run, and the returned task is already
            // completed with true.
            BGTaskManager.Instance.AddTask(new BGTask_AbortEditOrder(ActiveSalesOrder));
            ASSalesOrderManager.ClearCacheOffline(ActiveSalesOrder.SalesOrderId);
            return Task.FromResult(true);
        }
    }
}
