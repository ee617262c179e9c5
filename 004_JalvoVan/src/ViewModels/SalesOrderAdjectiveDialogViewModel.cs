/*
 * Runs a dialog that attaches named adjectives to sales order details and checks that every
 * configured adjective category is covered. InitializeAsync takes a
 * SalesOrderAdjectiveDialogConfig and builds a flat row list from its details. The user picks a
 * row and an adjective, which may be prefixed, expanded from a bracketed template or typed freely.
 * ASSalesOrderDetailManager then changes the order, the rows are rebuilt and a row is reselected.
 * In non-free mode each add or remove runs the category check, and the dialog closes through
 * Callback or NavigationService once every detail is complete; free mode closes without that
 * check. The check also moves the selected row and the current category to whatever is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Views.Orders;
using JalvoVan.ViewModels.Base;
using MessagingCenter = Xamarin.Forms.MessagingCenter;
using Command = Xamarin.Forms.Command;
using System.Collections.ObjectModel;

namespace JalvoVan.ViewModels
{
    public class SalesOrderAdjectiveDialogViewModel : DialogViewModelBase<SalesOrderAdjectiveDialogViewModel>
    {
        /// <summary>
        /// Copied from the config in InitializeAsync; controls whether OK validates and whether
        /// adds and removes try to close the dialog automatically.
        /// </summary>
        private bool _IsFreeMode = false;

        /// <summary>
        /// Prefix choices built in the constructor; the first entry has an empty name and means no
        /// prefix.
        /// </summary>
        private List<NameValueLine> _AdjectivePrefixes;
        private NameValueLine _SelectedAdjectivePrefix;

        private SalesOrderAdjectiveDialogConfig _Data;
        private AdjectiveCategory _CurrentAdjectiveCategory;
        private Adjective _SelectedAdjective;
        private SalesOrderItem _SelectedSalesOrderItem;
        private ObservableCollection<SalesOrderItem> _SalesOrderItems;
        /// <summary>
        /// Lazily filled cache of the category names passed to the template evaluator; see
        /// GetAllCategories.
        /// </summary>
        private List<string> _AllCategories;

        public SalesOrderAdjectiveDialogViewModel() : base()
        {
            _AdjectivePrefixes = new List<NameValueLine>();
            _AdjectivePrefixes.Add(new NameValueLine() { Name = string.Empty});
            _AdjectivePrefixes.Add(new NameValueLine() { Name = "AVEC" });
            _AdjectivePrefixes.Add(new NameValueLine() { Name = "SANS" });
            // Defaults to the empty prefix, so adjectives are added unprefixed until the user
            // picks another entry.
            _SelectedAdjectivePrefix = _AdjectivePrefixes[0];
        }

        public bool IsFreeMode
        {
            get => _IsFreeMode;
            set => SetProperty(ref _IsFreeMode, value);
        }

        public List<NameValueLine> AdjectivePrefixes
        {
            get => _AdjectivePrefixes;
            set => SetProperty(ref _AdjectivePrefixes, value);
        }

        public NameValueLine SelectedAdjectivePrefix
        {
            get => _SelectedAdjectivePrefix;
            set => SetProperty(ref _SelectedAdjectivePrefix, value);
        }

        /// <summary>
        /// Only a SalesOrderAdjectiveDialogConfig is used; any other navigation data leaves the
        /// dialog without Data and only reaches the base call.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            if (navigationData != null)
            {
                if (navigationData is SalesOrderAdjectiveDialogConfig)
                {
                    Data = (SalesOrderAdjectiveDialogConfig) navigationData;
                    
                    IsFreeMode = Data.IsFreeMode;
                    // Must run after Data is set, because it reads Data.SalesOrder,
                    // Data.SalesOrderDetails and Data.AdjectiveCategories.
                    RefreshSalesOrderItems();
                }
            }

            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Rebuilds the row list at the order's LevelCount depth, and sets a starting category if
        /// none is current yet. Assigning SalesOrderItems also restores the selection through its
        /// setter. Data.AdjectiveCategories must hold at least one entry when no category is
        /// current, since index 0 is read.
        /// </summary>
        private void RefreshSalesOrderItems()
        {
            if (Data.IsFreeMode)
            {
                var level = Data.SalesOrder.LevelCount;
                SalesOrderItems = ASSalesOrderDetailManager.GetSalesOrderItemsByLevel(Data.SalesOrderDetails, level, true, false, false);
                if (CurrentAdjectiveCategory == null) CurrentAdjectiveCategory = Data.AdjectiveCategories[0];
            }
            else
            {
                var level = Data.SalesOrder.LevelCount;
                SalesOrderItems = ASSalesOrderDetailManager.GetSalesOrderItemsByLevel(Data.SalesOrderDetails, level, true, false, false);
                if (CurrentAdjectiveCategory == null) CurrentAdjectiveCategory = Data.AdjectiveCategories[0];
            }
        }

        public SalesOrderAdjectiveDialogConfig Data
        {
            get { return _Data; }
            set { SetProperty(ref _Data, value); }
        }
        
        public AdjectiveCategory CurrentAdjectiveCategory
        {
            get => _CurrentAdjectiveCategory;
            // Returns early when the value equals the current one, so reassigning the same
            // category raises no change notification.
            set
            {
                if(_CurrentAdjectiveCategory == value) return;
                SetProperty(ref _CurrentAdjectiveCategory, value);
            }
        }

        public Adjective SelectedAdjective
        {
            get => _SelectedAdjective;
            set => SetProperty(ref _SelectedAdjective, value);
        }

        public SalesOrderItem SelectedSalesOrderItem
        {
            get => _SelectedSalesOrderItem;
            set => SetProperty(ref _SelectedSalesOrderItem, value);
        }

        public ObservableCollection<SalesOrderItem> SalesOrderItems
        {
            get => _SalesOrderItems;
            // Remembers the index of the selected row in the old list and reselects that index in
            // the new list. Example: row 4 was selected and the new list has 3 rows, so row 2 is
            // selected. With no old list or no previous selection, row 0 is tried.
            set
            {
                var lastKnownIndex = -1;
                if (_SelectedSalesOrderItem != null && value != null && _SalesOrderItems != null) lastKnownIndex = _SalesOrderItems.IndexOf(_SelectedSalesOrderItem);
                _SalesOrderItems = value;
                OnPropertyChanged(nameof(SalesOrderItems));
                if (lastKnownIndex >= 0) TrySelectSalesOrderItem(lastKnownIndex);
                else TrySelectSalesOrderItem(0);
            }
        }

        /// <summary>
        /// Clears the selection, then walks down from the given index until it lands inside the
        /// list. An empty list ends at -1 with nothing selected. The returned index is where the
        /// walk stopped.
        /// </summary>
        private int TrySelectSalesOrderItem(int lastKnownIndex)
        {
            SelectedSalesOrderItem = null;
            if (lastKnownIndex >= 0)
            {
                do
                {
                    if (SalesOrderItems.Count > lastKnownIndex)
                        SelectedSalesOrderItem = SalesOrderItems[lastKnownIndex];
                    else
                        lastKnownIndex--;

                } while (SelectedSalesOrderItem == null && lastKnownIndex >= 0);
            }

            return lastKnownIndex;
        }


        /// <summary>
        /// Selects the newest row for the given adjective by scanning from the end of the list,
        /// because the row just added is expected near the bottom. If nothing matches, the
        /// selection stays null.
        /// </summary>
        private void TrySelectAddedSalesOrderItemAdjective(Guid salesOrderDetailId, string adjectiveName)
        {
            SelectedSalesOrderItem = null;
            for (var i = SalesOrderItems.Count - 1; i > 0; i--)
            {
                var item = SalesOrderItems[i];
                if (item.IsSalesOrderDetailAdjective &&
                    item.SalesOrderDetailAdjective.SalesOrderDetailId == salesOrderDetailId &&
                    item.SalesOrderDetailAdjective.Name == adjectiveName)
                {
                    SelectedSalesOrderItem = item;
                    return;
                }

            }
        }

        public override void OnAppearing()
        {
        }
        

        /// <summary>
        /// With a Callback set, the caller is told false and handles closing; otherwise the dialog
        /// is closed with false.
        /// </summary>
        public ICommand CancelCommand => new Command(async () =>
        {
            if (Callback != null) 
                Callback.Invoke(false, this);
            else
                await NavigationService.CloseDialogAsync(false);
        });
        
        /// <summary>
        /// Non-free mode validates with messages first. On failure it shows the missing category as
        /// a toast and keeps the dialog open. Free mode accepts without checking.
        /// </summary>
        public ICommand OkCommand => new Command(() =>
        {
            if (!Data.IsFreeMode)
            {
                if (CheckIfCompleted(true))
                {
                    if (Callback != null) 
                        Callback.Invoke(true, this);
                    else
                        NavigationService.CloseDialogAsync(true);
                }
                else
                {
                    if (!string.IsNullOrEmpty(ValidationMessage)) DialogService.ShowToastAsync(ValidationMessage);
                }
                
            }
            else
            {
                if (Callback != null) 
                    Callback.Invoke(true, this);
                else
                    NavigationService.CloseDialogAsync(true);
            }
        });
        
        /// <summary>
        /// Adds the chosen list adjective to the detail behind the selected row; nothing happens
        /// when no detail can be resolved.
        /// </summary>
        public ICommand AdjectiveSelectedCommand => new Command(async () =>
        {
            var salesOrderDetail = GetSalesOrderDetailFromSalesOrderItems();
            if (salesOrderDetail == null) return;

            if (SelectedAdjective != null)
            {
                var adjectiveName = SelectedAdjective.Name;
                // A name containing "[" is treated as a template: the evaluator view model builds
                // the final text, which is added only if its workflow reports true.
                if (adjectiveName.Contains("["))
                {
                    var vm = new _AdjectiveEvaluatorViewModel(adjectiveName, GetAllCategories());
                    vm.RunWorkFlow(async (result) =>
                    {
                        if (result ?? false)
                        {
                            var name = await AddAdjective(salesOrderDetail, vm.GetFinalAdjective());
                            adjectiveName = name;
                        }
                    });
                }
                else
                {
                    var name = await AddAdjective(salesOrderDetail, adjectiveName);
                    adjectiveName = name;
                }
            }
        });

        /// <summary>
        /// Fetches the categories from ASAdjectiveManager only on the first call and reuses that
        /// list afterwards.
        /// </summary>
        private List<string> GetAllCategories()
        {
            if (_AllCategories == null)
            {
                _AllCategories = new List<string>(ASAdjectiveManager.GetCategories(true));
            }

            return _AllCategories;
        }

        /// <summary>
        /// Adds one adjective and refreshes the dialog, returning the final name. Example: prefix
        /// "SANS" and name "X" give "SANS X"; the empty first prefix leaves the name as is. The
        /// parent detail, when there is one, is looked up on the order and passed to the manager as
        /// well.
        /// </summary>
        private async Task<string> AddAdjective(SalesOrderDetail salesOrderDetail, string adjectiveName)
        {
            if (SelectedAdjectivePrefix != null && !string.IsNullOrWhiteSpace(SelectedAdjectivePrefix.Name))
                adjectiveName = SelectedAdjectivePrefix.Name + " " + adjectiveName;

            SalesOrderDetail parentSalesOrderDetail = null;
            if(salesOrderDetail.ParentSalesOrderDetailId != null) parentSalesOrderDetail = ASSalesOrderDetailManager.FindSalesOrderDetail(Data.SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
            var result = ASSalesOrderDetailManager.AddAdjective(Data.SalesOrder, salesOrderDetail, adjectiveName, parentSalesOrderDetail);
            
            // In free mode with a single detail, the stored detail is replaced by the root
            // returned from the manager, so the rebuilt rows and later lookups see the updated
            // tree.
            if (IsFreeMode && Data.SalesOrderDetails.Count == 1)
            {
                Data.SalesOrderDetails[0] = result.RootSalesOrderDetail;
            }

            RefreshSalesOrderItems();
            // Rows are rebuilt first so the new adjective row exists to be selected; the selected
            // list adjective is then cleared for the next pick.
            TrySelectAddedSalesOrderItemAdjective(salesOrderDetail.SalesOrderDetailId, adjectiveName);
            SelectedAdjective = null;
            
            // Outside free mode this may close the dialog straight away once every category is
            // covered.
            if (!Data.IsFreeMode)
                await TryOkClose();
            return adjectiveName;
        }

        /// <summary>
        /// Maps the selected row to the detail it belongs to, according to the row kind. Adjective
        /// and special-offer rows are resolved by id against Data.SalesOrderDetails only; if
        /// several match, the last one wins. With no selection, the single detail is used only when
        /// exactly one exists. A null result makes callers do nothing.
        /// </summary>
        private SalesOrderDetail GetSalesOrderDetailFromSalesOrderItems()
        {
            SalesOrderDetail salesOrderDetail = null;
            if (SelectedSalesOrderItem != null)
            {
                if (SelectedSalesOrderItem.IsSalesOrderDetail)
                {
                    salesOrderDetail = SelectedSalesOrderItem.SalesOrderDetail;
                }

                if (SelectedSalesOrderItem.IsSalesOrderLine)
                {
                    salesOrderDetail = SelectedSalesOrderItem.SalesOrderLine.OriginalSalesOrderDetail;
                }

                if (SelectedSalesOrderItem.IsSalesOrderDetailItem)
                {
                    salesOrderDetail = SelectedSalesOrderItem.SalesOrderDetailItem.OriginalSalesOrderDetail;
                }

                if (SelectedSalesOrderItem.IsSalesOrderDetailAdjective)
                {
                    foreach (var sod in Data.SalesOrderDetails)
                    {
                        if (sod.SalesOrderDetailId == SelectedSalesOrderItem.SalesOrderDetailAdjective.SalesOrderDetailId)
                            salesOrderDetail = sod;
                    }
                }

                if (SelectedSalesOrderItem.IsSalesOrderDetailSpecialOffer)
                {
                    foreach (var sod in Data.SalesOrderDetails)
                    {
                        if (sod.SalesOrderDetailId == SelectedSalesOrderItem.SalesOrderDetailSpecialOffer.SalesOrderDetailId)
                            salesOrderDetail = sod;
                    }
                }
            }
            else
            {
                if (Data.SalesOrderDetails != null && Data.SalesOrderDetails.Count == 1)
                {
                    salesOrderDetail = Data.SalesOrderDetails[0];
                } 
            }
            return salesOrderDetail;
        }

        private Xamarin.Forms.Command<SalesOrderItem> _EditAdjectiveCommand;
        private Xamarin.Forms.Command<SalesOrderItem> _RemoveAdjectiveCommand;
        /// <summary>
        /// Created once and cached. Only rows whose Status is null or the default ESalesStatus can
        /// be edited; other rows only get a notification.
        /// </summary>
        public Xamarin.Forms.Command<SalesOrderItem> EditAdjectiveCommand => _EditAdjectiveCommand ?? (_EditAdjectiveCommand = new Xamarin.Forms.Command<SalesOrderItem>(
            async (item) =>
            {
                if (item == null) return;
                if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                {
                    if (item.Status == null || (item.Status == default(ESalesStatus)))
                    {
                        var lastKnownIndex = SalesOrderItems.IndexOf(item);
                        if (item.IsSalesOrderDetailAdjective)
                        {
                            // Prefills the text dialog with the current name. On confirm, the
                            // adjective object is renamed in place, without going through
                            // ASSalesOrderDetailManager and without rebuilding the rows.
                            await NavigationService.ShowTextInputDialogAsync("Commentaire", "Modifier le commentaire",
                                item.SalesOrderDetailAdjective.Name, async (dialogResult, value) =>
                                {
                                    await NavigationService.CloseDialogAsync();
                                    if (dialogResult ?? false)
                                    {
                                        item.SalesOrderDetailAdjective.Name = value;
                                    }
                                });
                        }
                    }
                    else
                    {
                        await DialogService.ShowNotificationAsync("Impossible de réaliser cette action sur la télécommande");
                    }
                }
                
            }, (item) => true));

        /// <summary>
        /// Created once and cached. Removes an adjective row from its owning detail, then rebuilds
        /// the rows and keeps the selection near the removed position.
        /// </summary>
        public Xamarin.Forms.Command<SalesOrderItem> RemoveAdjectiveCommand => _RemoveAdjectiveCommand ?? (_RemoveAdjectiveCommand = new Xamarin.Forms.Command<SalesOrderItem>(
            async (item) =>
            {
                if (item == null) return;
                if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                {
                    var lastKnownIndex = SalesOrderItems.IndexOf(item);
                    if (item.IsSalesOrderDetailAdjective)
                    {
                        // The owner is found by walking up the row list, not from the adjective's
                        // stored detail id.
                        var salesOrderDetail = GetParentSalesOrderDetailFromSelectedItem(item);
                        if (salesOrderDetail != null)
                        {
                            SalesOrderDetail parentSalesOrderDetail = null;
                            if(salesOrderDetail.ParentSalesOrderDetailId != null) parentSalesOrderDetail = ASSalesOrderDetailManager.FindSalesOrderDetail(Data.SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
                            var result = ASSalesOrderDetailManager.RemoveAdjective(Data.SalesOrder, salesOrderDetail,
                                item.SalesOrderDetailAdjective, parentSalesOrderDetail);
                            // Same root replacement as in AddAdjective, so the single stored
                            // detail reflects the removal.
                            if (IsFreeMode && Data.SalesOrderDetails.Count == 1)
                            {
                                Data.SalesOrderDetails[0] = result.RootSalesOrderDetail;
                            }

                            RefreshSalesOrderItems();
                            // Reselects the removed row's index. If the list shrank past it, the
                            // row before it is selected instead.
                            TrySelectSalesOrderItem(lastKnownIndex);
                            if (!Data.IsFreeMode)
                                await TryOkClose();
                        }
                    }
                }
                
            }, (item) => true));

        /// <summary>
        /// Adds user-typed text as an adjective. The prefix is not applied, and the stored detail
        /// is not replaced by a returned root as it is in AddAdjective.
        /// </summary>
        public ICommand AddFreeAdjectiveCommand => new Command(() =>
        {
            var salesOrderDetail = GetSalesOrderDetailFromSalesOrderItems();
            if (salesOrderDetail == null)
            {
                return;
            }

            NavigationService.ShowTextInputDialogAsync("Commentaire libre", "Entrer un commentaire", string.Empty, async (dialogResult, value) =>
            {
                // The input dialog is closed before its result is checked, so both cancel and
                // confirm dismiss it.
                await NavigationService.CloseDialogAsync();
                if (dialogResult ?? false)
                {
                    var adjectiveName = value;
                    SalesOrderDetail parentSalesOrderDetail = null;
                    if(salesOrderDetail.ParentSalesOrderDetailId != null) parentSalesOrderDetail = ASSalesOrderDetailManager.FindSalesOrderDetail(Data.SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
                    ASSalesOrderDetailManager.AddAdjective(Data.SalesOrder, salesOrderDetail, adjectiveName, parentSalesOrderDetail);
                    RefreshSalesOrderItems();
                    TrySelectAddedSalesOrderItemAdjective(salesOrderDetail.SalesOrderDetailId, adjectiveName);
                    SelectedAdjective = null;
                    if (!Data.IsFreeMode)
                        await TryOkClose();
                }
            });
        });

        /// <summary>
        /// Walks backward from the item's row to the nearest line, detail or detail-item row and
        /// returns its detail. Example: for rows [detail A, adj1, adj2], removing adj2 walks from
        /// index 2 back to 0 and returns A. It returns null if the item is not in the list or no
        /// such row is above it.
        /// </summary>
        private SalesOrderDetail GetParentSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                int index = SalesOrderItems.IndexOf(item);
                if (index >= 0)
                {
                    for (int i = index; i >= 0; i--)
                    {
                        if (SalesOrderItems[i].IsSalesOrderLine)
                        {
                            return SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail;
                        }
                        else if (SalesOrderItems[i].IsSalesOrderDetail)
                        {
                            return SalesOrderItems[i].SalesOrderDetail;
                        }
                        else if (SalesOrderItems[i].IsSalesOrderDetailItem)
                        {
                            return SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail;
                        }
                    }
                }
                else return null;
            }
            else return null;

            return null;
        }

        /// <summary>
        /// Called after each add or remove in non-free mode. The check runs without messages, so a
        /// failure leaves ValidationMessage null; the toast is then skipped and the dialog simply
        /// stays open.
        /// </summary>
        private async Task TryOkClose()
        {
            // if the validation requirements are met, inform the known callback or close if there isn't one
            if (CheckIfCompleted(false))
            {
                if (Data.SalesOrderDetails.Count == 0)
                {
                    if(Callback != null) Callback.Invoke(true, this); else await NavigationService.CloseDialogAsync(true);
                }
                else
                {
                    if(Callback != null) Callback.Invoke(true, this); else await NavigationService.CloseDialogAsync(true);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(ValidationMessage)) DialogService.ShowToastAsync(ValidationMessage);
            }
        }
        
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Checks details in order and stops at the first incomplete one. Null or empty details
        /// count as complete. ValidationMessage is reset before each detail, so only the last
        /// detail checked leaves a message.
        /// </summary>
        private bool CheckIfCompleted(bool withMessage)
        {
            if (Data.SalesOrderDetails == null) return true;
            if (Data.SalesOrderDetails.Count == 0) return true;
            bool found = false;
            AdjectiveCategory incompleteAdjectiveCategory = null;
            SalesOrderDetail incompleteSalesOrderDetail = null;

            foreach (SalesOrderDetail sod in Data.SalesOrderDetails)
            {
                ValidationMessage = null;
                found = InternalCheckIfCompleted(sod, withMessage, out incompleteAdjectiveCategory);
                if (!found)
                {
                    incompleteSalesOrderDetail = sod;
                    break;
                }
            }
            if (found)
            {
                ValidationMessage = string.Format("VALIDATION POSSIBLE");
                // On success both targets come from the last, passing check and are null, so the
                // selection and category stay as they are.
                GoToIncompleteSalesOrderDetail(incompleteSalesOrderDetail, incompleteAdjectiveCategory);
                return true;
            }
            else
            {
                // On failure this selects the failing detail's row and switches to its missing
                // category, so the user sees what to add next.
                GoToIncompleteSalesOrderDetail(incompleteSalesOrderDetail, incompleteAdjectiveCategory);
                return found;
            }
        }

        private void GoToIncompleteSalesOrderDetail(SalesOrderDetail incompleteSalesOrderDetail,
            AdjectiveCategory incompleteAdjectiveCategory)
        {
            if (incompleteSalesOrderDetail != null)
                SetSelectedItem(incompleteSalesOrderDetail.SalesOrderDetailId);
            if (incompleteAdjectiveCategory != null) CurrentAdjectiveCategory = incompleteAdjectiveCategory;
        }


        /// <summary>
        /// A detail is complete when every category, in list order, is matched by a distinct
        /// adjective of the detail. Each match is removed from the working copy, so one adjective
        /// cannot satisfy two categories. Example: if adjective "X" belongs to two categories and
        /// the detail has only "X", the second category is reported as missing.
        /// </summary>
        private bool InternalCheckIfCompleted(SalesOrderDetail salesOrderDetail, bool withMessage,
            out AdjectiveCategory incompleteAdjectiveCategory)
        {
            bool found = true;
            incompleteAdjectiveCategory = null;
            List<SalesOrderDetailAdjective> salesOrderDetailAdjectives = new List<SalesOrderDetailAdjective>();
            if (salesOrderDetail.SalesOrderDetailAdjectives != null &&
                salesOrderDetail.SalesOrderDetailAdjectives.Length > 0)
                salesOrderDetailAdjectives.AddRange(salesOrderDetail.SalesOrderDetailAdjectives);
            
            foreach (AdjectiveCategory ac in Data.AdjectiveCategories)
            {
                SalesOrderDetailAdjective sdoa = AdjectiveInCategory(ac, salesOrderDetailAdjectives);
                if (sdoa != null)
                {
                    salesOrderDetailAdjectives.Remove(sdoa);
                }
                else
                {
                    incompleteAdjectiveCategory = ac;
                    // The missing category's name goes into ValidationMessage only when messages
                    // are requested.
                    if (withMessage) ValidationMessage = string.Format("MANQUE COMMENTAIRE {0}", ac.Category);
                    found = false;
                    break;
                }
            }

            if (found)
            {
                ValidationMessage = string.Format("VALIDATION POSSIBLE");
            }

            return found;
        }

        /// <summary>
        /// Returns a detail adjective whose name equals one of the category's adjectives. Each
        /// category adjective stores the first such name match, and later adjectives in the
        /// category overwrite earlier matches. So the result comes from the last category adjective
        /// that has a match, or null when none match.
        /// </summary>
        private SalesOrderDetailAdjective AdjectiveInCategory(AdjectiveCategory adjectiveCategory,
            List<SalesOrderDetailAdjective> salesOrderDetailAdjectives)
        {
            SalesOrderDetailAdjective sdoa = null;
            foreach (Adjective a in adjectiveCategory.Adjectives)
            {
                foreach (SalesOrderDetailAdjective s in salesOrderDetailAdjectives)
                {
                    if (s.Name == a.Name)
                    {
                        sdoa = s;
                        break;
                    }
                }
            }

            return sdoa;
        }

        /// <summary>
        /// Selects the first row whose GetItemId equals the given id. With no match, or no rows,
        /// the selection is left unchanged.
        /// </summary>
        public virtual void SetSelectedItem(Guid itemId)
        {
            if (SalesOrderItems == null) return;
            foreach (SalesOrderItem soi in SalesOrderItems)
            {
                if (soi.GetItemId() == itemId)
                {
                    SelectedSalesOrderItem = soi;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// The navigation data this dialog expects: the order, the details to annotate, the categories
    /// each detail must cover, and the mode flag.
    /// </summary>
    public class SalesOrderAdjectiveDialogConfig
    {
        public SalesOrder SalesOrder { get; set; }
        public List<SalesOrderDetail> SalesOrderDetails { get; set; }
        public List<AdjectiveCategory> AdjectiveCategories { get; set; }
        public bool IsFreeMode { get; set; }
    }
}
