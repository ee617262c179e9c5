/*
 * Queues the sync of a sales order to the server as one of three background tasks, chosen from the
 * options given at construction. RunAsync first checks the licence and, when it is invalid, clears
 * the root view model's busy flag, shows a notice and returns false. Otherwise it queues exactly
 * one task and returns true without waiting for it.
 */
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using System;
using System.Threading.Tasks;

namespace JalvoVan.Views.Orders
{
    public class _BGSyncSalesOrderToServerViewModel : ViewModelBase
    {
        private EMergeMode _MergeMode;
        private ViewModelBase _RootViewModel;
        private bool _SendToPreparation;
        private SalesOrder _ActiveSalesOrder;
        

        public _BGSyncSalesOrderToServerViewModel(SalesOrder activeSalesOrder, EMergeMode mergeMode, bool sendToPreparation, int? levelToRequest, bool printNote, string sharedPrinterId, ViewModelBase rootViewModel)
        {
            _ActiveSalesOrder = activeSalesOrder;
            _SendToPreparation = sendToPreparation;
            _RootViewModel = rootViewModel;
            _MergeMode = mergeMode;
            SharedPrinterId = sharedPrinterId;
            LevelToRequest = levelToRequest;
            PrintNote = printNote;
        }

        private bool PrintNote { get; set; }

        /// <summary>
        /// Passed to the preparation task and the note task, but not to the plain sync.
        /// </summary>
        public string SharedPrinterId { get; private set; }

        /// <summary>
        /// Only used when the order is sent to preparation.
        /// </summary>
        private int? LevelToRequest { get; set; }

        public EMergeMode MergeMode
        {
            get { return _MergeMode; }
            private set
            {
                if (_MergeMode == value)
                    return;

                _MergeMode = value;
                OnPropertyChanged("MergeMode");
            }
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

        public bool SendToPreparation
        {
            get { return _SendToPreparation; }
            set
            {
                _SendToPreparation = value;
                OnPropertyChanged("SendToPreparation");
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

        public async Task<bool> RunAsync()
        {
            if (!ASPosMachineManager.IsValid())
            {
                // Clearing IsBusy before returning keeps the caller from staying busy when nothing
                // is queued.
                RootViewModel.IsBusy = false;
                await DialogService.ShowNotificationAsync("Licence invalide");
                return false;
            }

            // Sending to preparation takes priority, and in that case PrintNote is passed to that
            // task instead of selecting the note task. For example, SendToPreparation false with
            // PrintNote true queues the sync-and-note task, while both false queue the plain sync.
            if (SendToPreparation)
            {
                BGTaskManager.Instance.AddTask(new BGTask_SyncAndSendOrder(ActiveSalesOrder, MergeMode, LevelToRequest, PrintNote, SharedPrinterId));
            }
            else
               if (PrintNote)
            {
                BGTaskManager.Instance.AddTask(new BGTask_SyncAndNoteOrder(ActiveSalesOrder, MergeMode,  SharedPrinterId));
            }
            else
                BGTaskManager.Instance.AddTask(new BGTask_SyncOrder(ActiveSalesOrder, MergeMode));
            return true;
        }
    }
}
