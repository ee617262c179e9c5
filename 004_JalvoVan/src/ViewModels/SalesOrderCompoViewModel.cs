/*
 * Drives a dialog where the user fills one set line of a sales order with its component dishes.
 * InitializeAsync takes the shared Data config, builds the flat SalesOrderItems list under the
 * parent detail, and loads the product grid in compo price mode. Picking a product adds a
 * component through a child add workflow and the order manager. Removing a component lowers its
 * quantity through a change-quantity workflow. After each change, the list is rebuilt, the
 * selection restored, stock refreshed, and CheckIfCompleted compares the picks per set with the
 * page's MaxSelectionCount to decide whether the dialog may close through Callback or
 * NavigationService.
 */
using Brimera.ApplicationObjects;
using Brimera.Objects;
using JalvoVan.Helpers;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using JalvoVan.Views.Orders;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    public class SalesOrderCompoViewModel : DialogViewModelBase<SalesOrderCompoViewModel>
    {

        #region Constructors
        public SalesOrderCompoViewModel()
        {
            // InitializeAsync replaces this holder when a valid config arrives, so this one only
            // covers the time before initialization.
            ProductPageHolder = new ProductPageHolder(20, 5);
            // Commands start enabled. The product-add flow clears this flag while its workflow
            // runs, and both the workflow callback and OnAppearing set it again.
            _IsCommandEnabled = true;
        }
        #endregion

        ProductPageHolder _ProductPageHolder;
        public ProductPageHolder ProductPageHolder
        {
            get
            {
                return _ProductPageHolder;
            }
            set
            {
                SetProperty(ref _ProductPageHolder, value);
            }
        }

        bool _IsCommandEnabled;
        public bool IsCommandEnabled
        {
            get
            {
                return _IsCommandEnabled;
            }
            set
            {
                SetProperty(ref _IsCommandEnabled, value);
            }
        }

        /// <summary>
        /// Backing field for Data. It holds the order, the parent and root details and the pages,
        /// and nearly every command reads it, so it must be set before any of them runs.
        /// </summary>
        SalesOrderCompoDialogConfig _Data;
        
        public override Task InitializeAsync(object navigationData)
        {
            // Any other navigation payload skips setup and leaves Data null. In that case the
            // commands here would fail on their first read of Data.
            if (navigationData != null && navigationData is SalesOrderCompoDialogConfig)
            {
                // Data is assigned first because RefreshSalesOrderItems reads Data.SalesOrder and
                // Data.ParentSalesOrderDetail.
                Data = navigationData as SalesOrderCompoDialogConfig;

                RefreshSalesOrderItems();

                // A fresh holder gets the compo price type and the dialog's product page. Only
                // then are its ordered item holders read and its stock properties refreshed, so
                // the grid shows this page at compo prices.
                ProductPageHolder = new ProductPageHolder(10, 5);
                ProductPageHolder.CurrentPriceType = PriceTypeMode.COMPO.Id;
                ProductPageHolder.ProductPage = Data.ProductPage;
                ProductItemHolders = ProductPageHolder.GetProductItemHoldersOrderByIndex(true);
                ProductPageHolder.RefreshStockProperties();
            }

            return base.InitializeAsync(navigationData);
        }

        void RefreshSalesOrderItems()
        {
            // The list is rebuilt from the parent detail alone, down to the order's LevelCount.
            // Only this set's components show, not the whole order.
            var level = Data.SalesOrder.LevelCount;
            // The setter restores the previous selection by position, so each refresh keeps the
            // cursor near where it was.
            SalesOrderItems = ASSalesOrderDetailManager.GetSalesOrderItemsByLevel(new SalesOrderDetail[] { Data.ParentSalesOrderDetail }, level, true, false, false);
        }

        public SalesOrderCompoDialogConfig Data
        {
            get
            {
                return _Data;
            }
            set
            {
                SetProperty(ref _Data, value);
            }
        }

        List<ProductItemHolder> _ProductItemHolders;
        public List<ProductItemHolder> ProductItemHolders
        {
            get
            {
                return _ProductItemHolders;
            }
            set
            {
                SetProperty(ref _ProductItemHolders, value);
            }
        }

        ProductItemHolder _SelectedProductItemHolder;
        public ProductItemHolder SelectedProductItemHolder
        {
            get => _SelectedProductItemHolder;
            set
            {
                SetProperty(ref _SelectedProductItemHolder, value);
            }
        }


        SalesOrderItem _SelectedSalesOrderItem;
        public SalesOrderItem SelectedSalesOrderItem
        {
            get => _SelectedSalesOrderItem;
            set
            {
                SetProperty(ref _SelectedSalesOrderItem, value);
            }
        }
        ObservableCollection<SalesOrderItem> _SalesOrderItems;
        public ObservableCollection<SalesOrderItem> SalesOrderItems
        {
            get
            {
                return _SalesOrderItems;
            }
            set
            {
                // The old selection's index is captured before the list is replaced, because
                // IndexOf must run against the list the item came from. It stays -1 when there was
                // no selection, no old list, or the new value is null.
                int lastKnownIndex = -1;

                if (_SelectedSalesOrderItem != null && value != null && _SalesOrderItems != null)
                    lastKnownIndex = _SalesOrderItems.IndexOf(_SelectedSalesOrderItem);

                // The field is assigned directly and OnPropertyChanged is raised unconditionally,
                // so bindings refresh even when the same collection instance is set again.
                _SalesOrderItems = value;
                OnPropertyChanged();

                // Example: the fifth row (index 4) was selected and the new list has three rows.
                // TrySelectSalesOrderItem walks down to index 2 and selects the last row.
                if (lastKnownIndex >= 0)
                    TrySelectSalesOrderItem(lastKnownIndex);
            }
        }

        /// <summary>
        /// Clears the selection, then selects the row at the given index. If the list is shorter,
        /// it steps the index down until it fits. It returns the index actually used, or -1 when
        /// the list is empty or the input was negative.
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
                }
                while (SelectedSalesOrderItem == null && lastKnownIndex >= 0);
            }

            return lastKnownIndex;
        }

        /// <summary>
        /// Selects the row that shows a given detail, after a refresh has replaced every row
        /// object. The list is scanned from the end, so when several rows match, the one nearest
        /// the end wins; if none matches, nothing stays selected.
        /// </summary>
        void TrySelectAddedSalesOrderDetailItem(System.Guid salesOrderDetailId)
        {
            SelectedSalesOrderItem = null;

            // Sélection + on parcourt et on prend le premier item dont l'élément est le sales order detail souhaité
            for (int i = SalesOrderItems.Count - 1; i > 0; i--)
            {
                var soli = SalesOrderItems[i];
                if (soli.IsSalesOrderDetailItem && soli.SalesOrderDetailItem.SalesOrderDetailId == salesOrderDetailId)
                {
                    SelectedSalesOrderItem = soli;
                    break;
                }
            }
        }


        public override void OnAppearing()
        {
            // Re-enables the commands each time the dialog reappears, in case an add workflow left
            // them disabled.
            IsCommandEnabled = true;
        }

        /// <summary>
        /// Each read of this property builds a new Command. After confirmation, the parent set line
        /// goes through the change-quantity workflow with a target of 0, and the dialog then closes
        /// with true through Callback or the navigation service.
        /// </summary>
        public ICommand CancelCommand => new Command(async () =>
                                          {
                                              var dialogResult = await DialogService.ShowConfirmAsync($"Supprimer {Data.ParentSalesOrderDetail.Qty} {Data.ParentSalesOrderDetail.Name}", "Confirmation", "Ok", "Annuler");
                                              if (dialogResult)
                                              {
                                                  var vm = new _ChangeQtySalesOrderDetailViewModel(Data.SalesOrder, Data.ParentSalesOrderDetail, 0);
                                                  vm.RunWorkFlow(async (runResult, result) =>
                                                  {
                                                      RefreshSalesOrderItems();

                                                      if (Callback != null)
                                                          Callback(true, this);
                                                      else
                                                          await NavigationService.CloseDialogAsync(true);
                                                  });
                                              }
                                          });


        /// <summary>
        /// The dialog closes only when CheckIfCompleted accepts the current picks. Otherwise the
        /// ValidationMessage it just wrote is shown as a toast. CloseDialogAsync is not awaited
        /// here.
        /// </summary>
        public ICommand OkCommand => new Command(() =>
                                      {
                                          if (CheckIfCompleted())
                                          {
                                              if (Callback != null)
                                                  Callback(true, this);
                                              else
                                                  NavigationService.CloseDialogAsync(true);
                                          }
                                          else
                                          {
                                              if (!string.IsNullOrEmpty(ValidationMessage))
                                                  DialogService.ShowToastAsync(ValidationMessage);
                                          }
                                      });

        public ICommand ProductItemHolderSelectedCommand => new Command(async () =>
                                                            {
                                                                if (SelectedProductItemHolder != null)
                                                                {
                                                                    // The product is looked up by id from the grid item.
                                                                    // A missing product means the local product data and
                                                                    // the grid disagree, so the user is asked to reload
                                                                    // and nothing is added.
                                                                    var productId = SelectedProductItemHolder.ProductItem.ProductId.Value;
                                                                    var product = ASProductManager.GetProductById(productId);
                                                                    if (product == null)
                                                                    {
                                                                        await DialogService.ShowAlertAsync("Veuillez recharger la programmation", "Produit inexistant", "Fermer");
                                                                        return;
                                                                    }

                                                                    // One unit is added per set. Example: with a parent
                                                                    // quantity of 3, a stock-bound NoSold dish needs a
                                                                    // remaining quantity of at least 3, or it is
                                                                    // refused.
                                                                    double _qty = 1d;
                                                                    // Refuses the dish only when it is stock-bound, its
                                                                    // out-of-stock action is NoSold and the remaining
                                                                    // quantity is below one unit per set being added.
                                                                    if (SelectedProductItemHolder.ProductItem.RemainingQty != null && product.IsStockBinding && SelectedProductItemHolder.ProductItem.OutOfStockAction != null && SelectedProductItemHolder.ProductItem.OutOfStockAction == OutOfStockActionObject.NoSold.Code && SelectedProductItemHolder.ProductItem.RemainingQty.Value < (decimal)(_qty * Data.ParentSalesOrderDetail.Qty))
                                                                    {
                                                                        await DialogService.ShowAlertAsync("Qté en stock insuffisante pour commander", null, "Fermer");
                                                                        return;
                                                                    }

                                                                    var level = Data.ParentSalesOrderDetail.Level;

                                                                    // Commands stay disabled while the add workflow
                                                                    // runs, so a second tap cannot start a parallel add.
                                                                    // The callback re-enables them first thing.
                                                                    IsCommandEnabled = false;
                                                                    // The workflow runs at the parent's level with the
                                                                    // compo price type and the grid's unit price. It
                                                                    // returns the details needed to build the component
                                                                    // line, or null when it was abandoned.
                                                                    var vm = new _SalesOrderDetailAddViewModel(Data.SalesOrder, product, null, _qty, PriceTypeMode.COMPO.Id, SelectedProductItemHolder.UnitPrice, level, null);
                                                                    vm.RunWorkFlow(new System.Action<bool, AddingSalesOrderDetailInfo>(async (result, addingSalesOrderDetailInfo) =>
                                                                    {
                                                                        IsCommandEnabled = true;
                                                                        // The grid selection is cleared so that tapping the
                                                                        // same product again raises the command again.
                                                                        SelectedProductItemHolder = null;
                                                                        if (addingSalesOrderDetailInfo == null)
                                                                            return;

                                                                        if (result == false)
                                                                        {
                                                                            if (addingSalesOrderDetailInfo.IsInError && !string.IsNullOrEmpty(addingSalesOrderDetailInfo.ErrorMessage))
                                                                            {
                                                                                await DialogService.ShowNotificationAsync(addingSalesOrderDetailInfo.ErrorMessage);
                                                                            }
                                                                            return;
                                                                        }

                                                                        // The quantity the workflow returns is per set, so
                                                                        // it is scaled by the parent quantity. Example: 1
                                                                        // unit for a parent of quantity 2 stores 2 on the
                                                                        // component line.
                                                                        double QteRatio = this.Data.ParentSalesOrderDetail.Qty;
                                                                        addingSalesOrderDetailInfo.Qty = addingSalesOrderDetailInfo.Qty * QteRatio;

                                                                        // Products that require at least one adjective are
                                                                        // added first with whatever adjectives the workflow
                                                                        // returned. The adjective dialog then opens on the
                                                                        // main thread, and that dialog's close path does the
                                                                        // stock refresh and the auto-close check.
                                                                        if (product.IsAdjectiveRequired || product.IsAdjective2Required || product.IsAdjective3Required)
                                                                        {
                                                                            // On ajoute le plat sans tenir compte des adjectifs à ce stade
                                                                            var sods = new List<SalesOrderDetail>();
                                                                            // The component is attached under the parent detail
                                                                            // with the CompoElement flag. The root detail is
                                                                            // passed alongside, so the line joins the set's
                                                                            // tree.
                                                                            var result2 = await ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder, Data.ParentSalesOrderDetail, Data.RootSalesOrderDetail, product.ProductId, DetailTypeFlags.CompoElement, addingSalesOrderDetailInfo.UnitPrice, addingSalesOrderDetailInfo.ProductConfigurationId, addingSalesOrderDetailInfo.PriceType, addingSalesOrderDetailInfo.Qty, level,
                                                                                0, false, addingSalesOrderDetailInfo.GuestName, addingSalesOrderDetailInfo.Adjective1.Name, addingSalesOrderDetailInfo.Adjective2.Name, addingSalesOrderDetailInfo.Adjective3.Name);

                                                                            RefreshSalesOrderItems();
                                                                            // The list was just rebuilt, so the new line is
                                                                            // found again by its detail id rather than by its
                                                                            // old row object.
                                                                            TrySelectAddedSalesOrderDetailItem(result2.SalesOrderDetail.SalesOrderDetailId);

                                                                            sods.Add(result2.SalesOrderDetail);
                                                                            Device.BeginInvokeOnMainThread(() =>
                                                                            {
                                                                                EditAdjectivesIndividually(sods, product);
                                                                            });
                                                                        }
                                                                        else
                                                                        {
                                                                            // On ajoute le plat en tenant compte des adjectifs qui pourraient être saisis
                                                                            var result2 = await ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder, Data.ParentSalesOrderDetail, Data.RootSalesOrderDetail, product.ProductId, DetailTypeFlags.CompoElement, addingSalesOrderDetailInfo.UnitPrice, addingSalesOrderDetailInfo.ProductConfigurationId, addingSalesOrderDetailInfo.PriceType, addingSalesOrderDetailInfo.Qty, level,
                                                                                0, false, addingSalesOrderDetailInfo.GuestName, addingSalesOrderDetailInfo.Adjective1.Name, addingSalesOrderDetailInfo.Adjective2.Name, addingSalesOrderDetailInfo.Adjective3.Name);

                                                                            RefreshSalesOrderItems();
                                                                            TrySelectAddedSalesOrderDetailItem(result2.SalesOrderDetail.SalesOrderDetailId);

                                                                            // Stock figures on the grid are refreshed after the
                                                                            // add, so remaining quantities reflect the new line.
                                                                            ProductPageHolder.RefreshStockProperties();

                                                                            // TryOkClose relies on CheckIfCompleted, which
                                                                            // returns true when MaxSelectionCount is zero or
                                                                            // less. Without this guard, a page with no limit
                                                                            // would close after the first pick.
                                                                            if (this.Data.ProductSetPage.MaxSelectionCount > 0)
                                                                                await TryOkClose(false);
                                                                        }
                                                                    }));
                                                                }
                                                            });



        Command<SalesOrderItem> _RemoveCompoElementCommand;
        /// <summary>
        /// The command is created once and cached, unlike the expression-bodied commands. Its
        /// can-execute test always returns true.
        /// </summary>
        public Command<SalesOrderItem> RemoveCompoElementCommand => _RemoveCompoElementCommand ?? (_RemoveCompoElementCommand = new Command<SalesOrderItem>(async (item) =>
                                                                    {
                                                                        if (item == null)
                                                                            return;

                                                                        if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                                                                        {
                                                                            // A null status counts as Started. Only lines not
                                                                            // yet sent may be reduced here; any other status
                                                                            // shows a notification instead.
                                                                            if ((item.Status ?? ESalesStatus.Started) == ESalesStatus.Started)
                                                                            {
                                                                                // The row's position is saved before the workflow
                                                                                // runs, so the selection can be put back near it
                                                                                // after the list is rebuilt.
                                                                                int lastKnownIndex = SalesOrderItems.IndexOf(item);

                                                                                // Only component detail rows are reduced. Other row
                                                                                // kinds pass through without any effect or message.
                                                                                if (item.IsSalesOrderDetailItem)
                                                                                {
                                                                                    var salesOrderDetail = item.SalesOrderDetailItem.OriginalSalesOrderDetail;
                                                                                    if (salesOrderDetail != null)
                                                                                    {
                                                                                        double newQty = salesOrderDetail.Qty;
                                                                                        // One unit per set is removed, floored at zero.
                                                                                        // Example: a parent of quantity 2 and a component of
                                                                                        // quantity 2 give a new quantity of 0.
                                                                                        newQty -= 1 * Data.ParentSalesOrderDetail.Qty;
                                                                                        if (newQty < 0)
                                                                                            newQty = 0;

                                                                                        var vm = new _ChangeQtySalesOrderDetailViewModel(Data.SalesOrder, salesOrderDetail, newQty);
                                                                                        vm.RunWorkFlow(async (runResult, result) =>
                                                                                        {
                                                                                            RefreshSalesOrderItems();
                                                                                            TrySelectSalesOrderItem(lastKnownIndex);
                                                                                            ProductPageHolder.RefreshStockProperties();
                                                                                            // Removing a pick can bring the count back to the
                                                                                            // maximum, so the completion check runs again. It
                                                                                            // asks for confirmation before closing.
                                                                                            await TryOkClose(true);
                                                                                        });
                                                                                    }
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                await DialogService.ShowNotificationAsync("Impossible de réaliser cette action sur la télécommande");
                                                                            }
                                                                        }
                                                                    },
                                                                    (item) =>
                                                                    {
                                                                        return true;
                                                                    }));

        Command<SalesOrderItem> _EditAdjectivesCommand;
        /// <summary>
        /// The command is cached like RemoveCompoElementCommand. It edits adjectives on the nearest
        /// detail at or above the tapped row, and only rebuilds the list when that dialog reports
        /// true.
        /// </summary>
        public Command<SalesOrderItem> EditAdjectivesCommand => _EditAdjectivesCommand ?? (_EditAdjectivesCommand = new Command<SalesOrderItem>(async (item) =>
                                                                {
                                                                    var salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                                                                    if (salesOrderDetail == null)
                                                                        return;

                                                                    // Free mode is on and the categories come from the
                                                                    // detail's product. The adjective dialog is closed
                                                                    // inside its own callback before the list is
                                                                    // refreshed.
                                                                    await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(
                                                                          new SalesOrderAdjectiveDialogConfig()
                                                                          {
                                                                              SalesOrder = Data.SalesOrder,

                                                                              IsFreeMode = true, // Tous adjectifs proposés => on pourra commander avec n'importe quoi !

                                                                              SalesOrderDetails = new List<SalesOrderDetail>(new[] { salesOrderDetail }),
                                                                              AdjectiveCategories = ASAdjectiveManager.GetProductAdjectiveCategories(ASProductManager.GetProductById(salesOrderDetail.ProductId), true, true)
                                                                          }, async (dialogResult, vm) =>
                                                                          {
                                                                              await NavigationService.CloseDialogAsync(true);

                                                                              if (dialogResult.GetValueOrDefault())
                                                                              {
                                                                                  RefreshSalesOrderItems();
                                                                              }
                                                                          }, true);
                                                                }, (item) =>
                                                                {
                                                                    return true;
                                                                }));

        /// <summary>
        /// Walks back from the item's row to the top of the list. It returns the original detail of
        /// the first order line or detail item it meets, skipping rows of other kinds. It returns
        /// null when the item is null, is not in the list, or nothing suitable lies above it.
        /// </summary>
        SalesOrderDetail GetLastSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                var index = SalesOrderItems.IndexOf(item);
                if (index >= 0)
                {
                    for (int i = index; i >= 0; i--)
                    {
                        if (SalesOrderItems[i].IsSalesOrderLine)
                        {
                            return SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail;
                        }
                        else if (SalesOrderItems[i].IsSalesOrderDetailItem)
                        {
                            return SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail;
                        }
                    }

                    return null;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the adjective dialog for freshly added details using only the product's required
        /// categories. Free mode is on only when the product's AdjectiveCategory text ends with a
        /// comma. This method is async void, so callers cannot await it or see its exceptions.
        /// </summary>
        private async void EditAdjectivesIndividually(List<SalesOrderDetail> sods, Product product)
        {
            var isFreeMode = !string.IsNullOrEmpty(product.AdjectiveCategory) && product.AdjectiveCategory.EndsWith(",");
            var adjectiveCategories = ASAdjectiveManager.GetRequiredAdjectiveCategories(product.ProductId);

            await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(
                                                                    new SalesOrderAdjectiveDialogConfig()
                                                                    {
                                                                        SalesOrder = Data.SalesOrder,

                                                                        IsFreeMode = isFreeMode,

                                                                        SalesOrderDetails = sods,
                                                                        AdjectiveCategories = adjectiveCategories
                                                                    }, async (dialogResult, vm) =>
                                                                    {
                                                                        await NavigationService.CloseDialogAsync(true);

                                                                        // The close path runs whatever the dialog's result.
                                                                        // The list is rebuilt and stock refreshed, and a
                                                                        // single detail is selected again by id. Then the
                                                                        // dialog auto-closes without confirmation if the
                                                                        // composition is complete.
                                                                        if (sods.Count == 1)
                                                                        {
                                                                            RefreshSalesOrderItems();
                                                                            TrySelectAddedSalesOrderDetailItem(sods[0].SalesOrderDetailId);
                                                                            ProductPageHolder.RefreshStockProperties();

                                                                            await TryOkClose(false);
                                                                        }
                                                                        else
                                                                        {
                                                                            RefreshSalesOrderItems();
                                                                            ProductPageHolder.RefreshStockProperties();

                                                                            await TryOkClose(false);
                                                                        }
                                                                    }, true);
        }

        /// <summary>
        /// Closes the dialog only when CheckIfCompleted passes, optionally after a yes/no
        /// confirmation. When the composition is incomplete, nothing happens and no message is
        /// shown.
        /// </summary>
        private async Task TryOkClose(bool withConfirmation)
        {
            if (CheckIfCompleted())
            {
                if (withConfirmation)
                {
                    var dialogResult = await DialogService.ShowConfirmAsync("Valider?", "Composition complète", "Oui", "Non");
                    if (dialogResult)
                    {
                        // auto if callback
                        if (Callback != null)
                            Callback(true, this);
                        else
                            await NavigationService.CloseDialogAsync(true);

                    }
                }
                else
                {
                    // auto if callback
                    if (Callback != null)
                        Callback(true, this);
                    else
                        await NavigationService.CloseDialogAsync(true);

                }
            }
        }

        /// <summary>
        /// Works like GetLastSalesOrderDetailFromSelectedItem, but also stops at plain detail rows
        /// and returns their detail directly.
        /// </summary>
        SalesOrderDetail GetParentSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                var index = SalesOrderItems.IndexOf(item);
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

                    return null;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Written by CheckIfCompleted on every call. It is a plain auto-property, so the UI gets
        /// no change notification when it changes.
        /// </summary>
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Counts the parent's non-cancelled compo-element children by quantity and divides by the
        /// parent quantity to get picks per set. The result must equal MaxSelectionCount exactly. A
        /// missing parent or a maximum of zero or less always passes.
        /// </summary>
        private bool CheckIfCompleted()
        {
            if (Data.ParentSalesOrderDetail == null)
                return true;

            if (Data.ProductSetPage.MaxSelectionCount <= 0)
                return true;

            double currentSelectionCount = 0;
            if (Data.ParentSalesOrderDetail != null && Data.ParentSalesOrderDetail.SalesOrderDetails != null)
            {
                foreach (var sod in Data.ParentSalesOrderDetail.SalesOrderDetails)
                {
                    if (!sod.HasCompoElementDetailFlag || sod.IsCancelled)
                        continue;

                    currentSelectionCount += sod.Qty;
                }
            }
            // Example: a parent of quantity 2 with two components of quantity 2 each gives 4 / 2 =
            // 2 picks. With a maximum of 3, the message reads IL MANQUE 1 ELEMENT.
            currentSelectionCount /= Data.ParentSalesOrderDetail.Qty;


            // On vérifie si "le nombre de choix ok"
            if (currentSelectionCount != Data.ProductSetPage.MaxSelectionCount)
            {
                if (currentSelectionCount > Data.ProductSetPage.MaxSelectionCount)
                {
                    ValidationMessage = $"IL Y A {currentSelectionCount - Data.ProductSetPage.MaxSelectionCount} ELEMENT{((currentSelectionCount - Data.ProductSetPage.MaxSelectionCount > 1) ? "S" : "")} EN TROP";
                }
                else
                {
                    // The "choose N" wording is used only when the parent has an empty child
                    // array. Any existing children, even cancelled ones, lead to the "missing"
                    // wording.
                    if(Data.ParentSalesOrderDetail.SalesOrderDetails != null && Data.ParentSalesOrderDetail.SalesOrderDetails.Length == 0)
                    {
                        ValidationMessage = $"CHOISIR {Data.ProductSetPage.MaxSelectionCount} ELEMENT{((Data.ProductSetPage.MaxSelectionCount > 1) ? "S" : "")}";
                    }
                    else
                    {
                        ValidationMessage = $"IL MANQUE {Data.ProductSetPage.MaxSelectionCount - currentSelectionCount} ELEMENT{((Data.ProductSetPage.MaxSelectionCount - currentSelectionCount > 1) ? "S" : "")}";
                    }
                }

                return false;
            }
            else
            {
                ValidationMessage = $"VALIDATION POSSIBLE";

                return true;
            }
        }

        /// <summary>
        /// Each read builds a new Command that flips IsMaxVisibility. The property's setter raises
        /// change notification.
        /// </summary>
        public ICommand ToggleMaxVisibilityCommand => new Command(() =>
                                                       {
                                                           IsMaxVisibility = !IsMaxVisibility;
                                                       });

        bool _IsMaxVisibility;
        public bool IsMaxVisibility
        {
            get
            {
                return _IsMaxVisibility;
            }
            set
            {
                SetProperty(ref _IsMaxVisibility, value);
            }
        }
    }
}
