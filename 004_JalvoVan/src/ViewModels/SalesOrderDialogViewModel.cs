/*
 * Drives a dialog where side dishes are added to, edited on or removed from one parent sales order
 * detail, picking them from a paged product grid priced with the supplement price type.
 * InitializeAsync takes a SalesOrderSideDishDialogConfig, loads the order items under the parent
 * detail and builds the grid. Adds, quantity changes and adjective edits run through workflow view
 * models, managers or a nested adjective dialog, then reload SalesOrderItems and, for stock-bound
 * products, refresh stock figures. Reloading swaps the whole collection, so the setter and the
 * TrySelect helpers restore the selection by index or by detail id. IsCommandEnabled is cleared
 * while an add workflow runs and set again in its callback and in OnAppearing.
 */
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services.Navigation;
using JalvoVan.ViewModels.Base;
using JalvoVan.Views.Orders;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Groups a sales order, a list of parent details and a product as a single navigation payload;
    /// the side-dish dialog below reads SalesOrderSideDishDialogConfig instead.
    /// </summary>
    public class SalesOrderSetDialogConfig
    {
        public SalesOrder SalesOrder { get; set; }
        public List<SalesOrderDetail> ParentSalesOrderDetails { get; set; }
        public Product Product { get; set; }
    }

    /// <summary>
    /// The dialog reads the order, the parent detail and the product page from Data, so
    /// InitializeAsync must run with a valid config before any command or refresh uses them.
    /// </summary>
    public class SalesOrderSideDishDialogViewModel : DialogViewModelBase<SalesOrderSideDishDialogViewModel>
    {
        /// <summary>
        /// Holds the product grid built in InitializeAsync; RefreshStockProperties forwards to it,
        /// so it must exist before a stock refresh.
        /// </summary>
        private ProductPageHolder _ProductPageHolder;
        /// <summary>
        /// Starts true and is cleared only while the add workflow of
        /// ProductItemHolderSelectedCommand is open, so the view can block further taps meanwhile.
        /// </summary>
        private bool _IsCommandEnabled;
        private SalesOrderSideDishDialogConfig _Data;
        private List<ProductItemHolder> _ProductItemHolders;
        private ProductItemHolder _SelectedProductItemHolder;
        private SalesOrderItem _SelectedSalesOrderItem;
        /// <summary>
        /// Replaced as a whole on each reload rather than edited in place, which is why its setter
        /// carries the selection over by index.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SalesOrderItem> _SalesOrderItems;
        /// <summary>
        /// Built once on first read and cached here, so the view keeps binding to the same command
        /// instance.
        /// </summary>
        private Command<SalesOrderItem> _RemoveSideDishCommand;
        private Command<SalesOrderItem> _EditAdjectivesCommand;

        /// <summary>
        /// Commands start enabled so the product grid is usable as soon as the dialog shows.
        /// </summary>
        public SalesOrderSideDishDialogViewModel()
        {
            _IsCommandEnabled = true;
        }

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
        /// When navigationData is not a SalesOrderSideDishDialogConfig nothing is loaded, Data
        /// stays null and only the base initialisation runs.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData != null && navigationData is SalesOrderSideDishDialogConfig)
            {
                // Data has to be set first: RefreshSalesOrderItems reads Data.SalesOrder and
                // Data.ParentSalesOrderDetail.
                Data = navigationData as SalesOrderSideDishDialogConfig;

                RefreshSalesOrderItems();

                // Grid of 20 and 5 as passed to ProductPageHolder; the supplement price type is
                // set before the page is assigned and before the holders are read.
                ProductPageHolder = new ProductPageHolder(20, 5);
                ProductPageHolder.CurrentPriceType = PriceTypeMode.SUPPL.Id;

                ProductPageHolder.ProductPage = Data.ProductPage;
                // The holders are fetched once here; they are read in index order for display.
                ProductItemHolders = ProductPageHolder.GetProductItemHoldersOrderByIndex(true);
            }
            return base.InitializeAsync(navigationData);
        }

        private void RefreshSalesOrderItems()
        {
            var level = Data.SalesOrder.LevelCount;
            // Only the parent detail is passed, together with the order's level count, so the list
            // shows that detail and the rows beneath it; assigning through the property runs the
            // setter's selection restore.
            SalesOrderItems = ASSalesOrderDetailManager.GetSalesOrderItemsByLevel(new SalesOrderDetail[] { Data.ParentSalesOrderDetail }, level, true, true, false);
        }

        /// <summary>
        /// Passage des paramètres
        /// </summary>
        public SalesOrderSideDishDialogConfig Data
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

        public ProductItemHolder SelectedProductItemHolder
        {
            get
            {
                return _SelectedProductItemHolder;
            }

            set
            {
                SetProperty(ref _SelectedProductItemHolder, value);
            }
        }

        public SalesOrderItem SelectedSalesOrderItem
        {
            get
            {
                return _SelectedSalesOrderItem;
            }

            set
            {
                SetProperty(ref _SelectedSalesOrderItem, value);
            }
        }

        /// <summary>
        /// Liste des articles de la commande
        /// Ne pas utiliser OnPropertyChanged avec le paramètre SalesOrderItems dans le code, le faire à la main obligatoirement
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SalesOrderItem> SalesOrderItems
        {
            get
            {
                return _SalesOrderItems;
            }
            // Remembers where the selection sat in the old collection, swaps the collection,
            // notifies by hand, then reselects at that position. No restore happens when the new
            // value is null, nothing was selected or there was no old collection (oldIndex stays
            // -1).
            set
            {
                int oldIndex = -1;
                if (_SelectedSalesOrderItem != null && value != null && _SalesOrderItems != null)
                    oldIndex = _SalesOrderItems.IndexOf(_SelectedSalesOrderItem);

                _SalesOrderItems = value;
                this.OnPropertyChanged("SalesOrderItems");

                // Repositionnement de la ligne sélectionnée
                if (oldIndex >= 0)
                    TrySelectSalesOrderItem(oldIndex);
            }
        }

        /// <summary>
        /// Sélectionne le salesOrderItem à l'emplacement spécifié sinon remonte à la ligne du dessus.
        /// Retourne l'index de la carte sélectionnée dans la liste ou -1
        /// </summary>
        /// <param name="lastKnownIndex"></param>
        /// <returns></returns>
        private int TrySelectSalesOrderItem(int lastKnownIndex)
        {
            // Clears the selection, then steps the index down until it fits the list. Example: 3
            // items and lastKnownIndex 5 gives 5, 4, 3, then selects item 2 and returns 2; an
            // empty list ends at -1 with nothing selected. SalesOrderItems must be non-null
            // whenever lastKnownIndex is 0 or more.
            SelectedSalesOrderItem = null;
            if (lastKnownIndex >= 0)
            {
                // On cherche le produit soit sur la case exacte ou sur son parent
                do
                {
                    // Sécurité
                    if (SalesOrderItems.Count > lastKnownIndex)
                        SelectedSalesOrderItem = SalesOrderItems[lastKnownIndex];
                    else
                        lastKnownIndex--;

                } while (SelectedSalesOrderItem == null && lastKnownIndex >= 0);
            }

            return lastKnownIndex;
        }

        /// <summary>
        /// Walks backwards from the last item down to index 1 and selects the first detail item
        /// whose SalesOrderDetailId matches; if none matches, the selection stays null.
        /// </summary>
        private void TrySelectAddedSalesOrderDetailItem(Guid salesOrderDetailId)
        {
            SelectedSalesOrderItem = null;
            for (int i = SalesOrderItems.Count - 1; i > 0; i--)
            {
                SalesOrderItem item = SalesOrderItems[i];
                if (item.IsSalesOrderDetailItem && item.SalesOrderDetailItem.SalesOrderDetailId == salesOrderDetailId)
                {
                    SelectedSalesOrderItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Re-enables commands whenever the dialog comes back into view, in case a workflow left
        /// them disabled.
        /// </summary>
        public override void OnAppearing()
        {
            IsCommandEnabled = true;
        }

        /// <summary>
        /// A new Command is built on each read; with a Callback the result false and this view
        /// model go to it and the dialog is left for the caller to close.
        /// </summary>
        public ICommand CancelCommand =>
          new Command(async () =>
          {
              if (Callback != null)
                  Callback.Invoke(false, this);
              else
                  await NavigationService.CloseDialogAsync(false);
          });

        /// <summary>
        /// Same routing as CancelCommand but reports true; without a Callback the dialog closes
        /// itself with true.
        /// </summary>
        public ICommand OkCommand =>
          new Command(() =>
          {
              if (Callback != null)
                  Callback.Invoke(true, this);
              else
                  NavigationService.CloseDialogAsync(true);
          });

        /// <summary>
        /// Adds the tapped product as a side dish of the parent detail: checks the product and its
        /// stock, runs the add workflow, then either opens the adjective dialog or reloads the
        /// list.
        /// </summary>
        public ICommand ProductItemHolderSelectedCommand =>
           new Command(async () =>
           {
               if (SelectedProductItemHolder != null)
               {
                   // The product is looked up again by id because the grid item may point to a
                   // product no longer in the loaded programme.
                   var _productId = SelectedProductItemHolder.ProductItem.ProductId;
                   var product = ASProductManager.GetProductById(_productId.Value);

                   // Abandon si le produit n'existe pas.
                   if (product == null)
                   {
                       await DialogService.ShowAlertAsync("Veuillez recharger la programmation", "Produit inexistant", "Fermer");
                       return;
                   }

                   // One side dish per unit of the parent. Example: parent Qty 3 gives a side dish
                   // quantity of 3.
                   var _qty = 1 * Data.ParentSalesOrderDetail.Qty;

                   // Blocks the sale only when the product is stock-bound, the stock would go
                   // negative and the item's out-of-stock action is NoSold. Example: RemainingQty
                   // 2 and _qty 3 gives -1, so a NoSold item shows the toast and returns.
                   if (product.IsStockBinding &&
                      (SelectedProductItemHolder.ProductItem.RemainingQty - (decimal)_qty < 0
                      && SelectedProductItemHolder.ProductItem.OutOfStockAction.HasValue && SelectedProductItemHolder.ProductItem.OutOfStockAction.Value == OutOfStockActionObject.NoSold.Code))
                   {
                       DialogService.ShowToastAsync("PLUS ASSEZ EN STOCK", 1);
                       return;
                   }

                   var level = Data.ParentSalesOrderDetail.Level;
                   // Disabled before the workflow starts and re-enabled at the top of its
                   // callback, whatever the result.
                   IsCommandEnabled = false;

                   // The workflow gets the supplement price type, the grid's unit price and the
                   // parent's level.
                   var vm = new _SalesOrderDetailAddViewModel(Data.SalesOrder, product, null, _qty, PriceTypeMode.SUPPL.Id, SelectedProductItemHolder.UnitPrice, level, null);
                   vm.RunWorkFlow(async (result, addingSalesOrderDetailInfo) =>
                   {
                       IsCommandEnabled = true;

                       // The grid selection is cleared so the same product can be tapped again.
                       SelectedProductItemHolder = null;
                       // A null info means nothing to add or report, so the list is left as it is.
                       if (addingSalesOrderDetailInfo == null)
                           return;

                       if (result == true)
                       {
                           // Creates the detail under the parent as a SideDish using the quantity,
                           // price, configuration, guest and three adjective names returned by the
                           // workflow.
                           var sodResult = await ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(
                                Data.SalesOrder,
                                Data.ParentSalesOrderDetail,
                                Data.RootSalesOrderDetail,
                                product.ProductId,
                                DetailTypeFlags.SideDish,
                                addingSalesOrderDetailInfo.UnitPrice,
                                addingSalesOrderDetailInfo.ProductConfigurationId,
                                addingSalesOrderDetailInfo.PriceType,
                                addingSalesOrderDetailInfo.Qty,
                                level,
                                0,
                                false,
                                addingSalesOrderDetailInfo.GuestName,
                                addingSalesOrderDetailInfo.Adjective1.Name,
                                addingSalesOrderDetailInfo.Adjective2.Name,
                                addingSalesOrderDetailInfo.Adjective3.Name
                           );
                           // Products that require any adjective, and are not sets, compositions
                           // or packages, go to the adjective dialog first; that dialog does the
                           // reload and reselect when it closes.
                           if ((product.IsAdjectiveRequired || product.IsAdjective2Required || product.IsAdjective3Required) &&
                            !product.IsSetOrCompositionOrPackage)
                           {
                               // When the add returned null, the list stays empty and the
                               // adjective dialog receives no details.
                               List<SalesOrderDetail> sods = new List<SalesOrderDetail>();
                               if (sodResult != null)
                               {
                                   sods.Add(sodResult.SalesOrderDetail);
                               }

                               // Posted to the main thread because it opens UI from inside the
                               // workflow callback.
                               Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                               {
                                   EditAdjectivesIndividually(sods, product);
                               });
                           }
                           else
                           {
                               // Reload first so the new row exists, then select it by the id the
                               // manager returned.
                               RefreshSalesOrderItems();
                               TrySelectAddedSalesOrderDetailItem(sodResult.SalesOrderDetail.SalesOrderDetailId);
                               if (sodResult.SalesOrderDetail.IsStockBinding)
                                   RefreshStockProperties();
                           }
                       }
                       else
                       {
                           // A failed or cancelled workflow only shows its message when it flagged
                           // an error and supplied text.
                           if (addingSalesOrderDetailInfo.IsInError && !string.IsNullOrEmpty(addingSalesOrderDetailInfo.ErrorMessage))
                           {
                               await DialogService.ShowNotificationAsync(addingSalesOrderDetailInfo.ErrorMessage);
                           }
                       }
                   });
               }
           });

        /// <summary>
        /// Opens the required-adjective dialog for freshly added details and, when it closes,
        /// reloads the list and refreshes stock for stock-bound products.
        /// </summary>
        private async void EditAdjectivesIndividually(List<SalesOrderDetail> sods, Product product)
        {
            // Free mode is on when the product's adjective category text is non-empty and ends
            // with a comma.
            bool isFreeMode = !string.IsNullOrEmpty(product.AdjectiveCategory) && product.AdjectiveCategory.EndsWith(",");
            var adjectiveCategories = ASAdjectiveManager.GetRequiredAdjectiveCategories(product.ProductId);
            await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(new SalesOrderAdjectiveDialogConfig()
            {
                SalesOrder = Data.SalesOrder,
                IsFreeMode = isFreeMode,
                SalesOrderDetails = sods,
                AdjectiveCategories = adjectiveCategories
            }, async (dialogResult, vm) =>
            {
                // Fermeture de la fenêtre de sélection des adjectif
                await NavigationService.CloseDialogAsync(true);

                // Only a single detail has an obvious row to reselect; with none or several, the
                // list is just reloaded.
                if (sods.Count == 1)
                {
                    RefreshSalesOrderItems();
                    TrySelectAddedSalesOrderDetailItem(sods[0].SalesOrderDetailId);
                    if (product.IsStockBinding)
                        RefreshStockProperties();
                }
                else
                {
                    RefreshSalesOrderItems();
                    if (product.IsStockBinding)
                        RefreshStockProperties();
                }
            });
        }

        /// <summary>
        /// Forwards to the product grid so its stock figures match the order after a change; it is
        /// virtual and internal, so a subclass can change how this is done.
        /// </summary>
        internal virtual void RefreshStockProperties()
        {
            ProductPageHolder.RefreshStockProperties();
        }

        /// <summary>
        /// Permet d'obtenir la salesOrderDetail en fonction de l'item sélectionné 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private SalesOrderDetail GetLastSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            // Walks from the item's row upwards and returns the original detail of the first order
            // line or detail item. Example: if row 4 is neither and row 3 is a detail item, row
            // 3's detail is returned. Returns null when item is null, not in the list, or nothing
            // above qualifies.
            if (item != null)
            {
                var index = SalesOrderItems.IndexOf(item);
                if (index >= 0)
                {
                    // On cherche le produit soit sur la case exacte ou sur son parent
                    for (int i = index; i >= 0; i--)
                    {
                        if (SalesOrderItems[i].IsSalesOrderLine)
                        {
                            return SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail;
                        }
                        else
                        {
                            if (SalesOrderItems[i].IsSalesOrderDetailItem)
                            {
                                return SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail;
                            }
                        }
                    }

                    // rien trouvé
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
        /// Lowers the quantity of the chosen side dish by one through the change-quantity workflow;
        /// only items with a null or 0 Status are changed, other statuses show a notification.
        /// </summary>
        public Command<SalesOrderItem> RemoveSideDishCommand
        {
            get
            {
                return _RemoveSideDishCommand ?? (_RemoveSideDishCommand = new Command<SalesOrderItem>(async item =>
                {
                    if (item == null)
                        return;

                    if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                    {
                        if ((item.Status == null || item.Status == 0))
                        {
                            var lastKnownindex = SalesOrderItems.IndexOf(item);
                            // Rows that are not detail items pass the status check but change
                            // nothing.
                            if (item.IsSalesOrderDetailItem)
                            {
                                // On récupère la salesOrderDetail de l'article de la commande sélectionné
                                var salesOrderDetail = item.SalesOrderDetailItem.OriginalSalesOrderDetail;
                                if (salesOrderDetail != null)
                                {
                                    // On met à jour la quantité de la salesOrderDetail
                                    var qty = salesOrderDetail.Qty;
                                    // Clamped at zero. Example: Qty 1 becomes 0; Qty 0 would
                                    // become -1 and is set back to 0.
                                    qty--;
                                    if (qty < 0)
                                        qty = 0;

                                    // The index captured before the call is used to put the
                                    // selection back near the removed row after the reload.
                                    var vm = new _ChangeQtySalesOrderDetailViewModel(Data.SalesOrder, salesOrderDetail, qty);
                                    vm.RunWorkFlow((runResult, result) =>
                                    {
                                        // quoiqu'il arrive on rafraichit l'affichage
                                        // car s'il y a une erreur le détail peut avoir changé dans l'intervalle !
                                        RefreshSalesOrderItems();
                                        TrySelectSalesOrderItem(lastKnownindex);
                                        // Si on utilise le stock, on rafraichit a ce moment
                                        if (salesOrderDetail.IsStockBinding)
                                            RefreshStockProperties();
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
                item => true));
            }
        }

        /// <summary>
        /// Opens the adjective dialog in free mode for the detail found from the chosen row,
        /// offering the product's adjective categories.
        /// </summary>
        public Command<SalesOrderItem> EditAdjectivesCommand
        {
            get
            {
                return _EditAdjectivesCommand ?? (_EditAdjectivesCommand = new Command<SalesOrderItem>(async item =>
                {
                    // Uses the same upward search as GetLastSalesOrderDetailFromSelectedItem, so a
                    // sub-row edits the detail item or order line above it.
                    var salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                    if (salesOrderDetail == null)
                        return;

                    await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(new SalesOrderAdjectiveDialogConfig()
                    {
                        SalesOrder = Data.SalesOrder,
                        IsFreeMode = true,
                        SalesOrderDetails = new List<SalesOrderDetail>(new SalesOrderDetail[] { salesOrderDetail }),
                        AdjectiveCategories = ASAdjectiveManager.GetProductAdjectiveCategories(ASProductManager.GetProductById(salesOrderDetail.ProductId), true, true)
                    }, async (dialogResult, vm) =>
                    {
                        // Fermeture de la fenêtre de sélection des adjectif
                        await NavigationService.CloseDialogAsync(true);


                        // The dialog is always closed, but the list is reloaded only on a positive
                        // result.
                        if (dialogResult == true)
                        {
                            RefreshSalesOrderItems();
                        }
                    });
                },
                item => true));
            }
        }

        /// <summary>
        /// Same upward search as GetLastSalesOrderDetailFromSelectedItem, but a row that is itself
        /// a sales order detail also matches and its SalesOrderDetail is returned directly.
        /// </summary>
        private SalesOrderDetail GetParentSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                var index = SalesOrderItems.IndexOf(item);
                if (index >= 0)
                {
                    // On cherche le produit soit sur la case exacte ou sur son parent
                    for (int i = index; i >= 0; i--)
                    {
                        // Order lines are checked first, then plain details, then detail items,
                        // for each row going up.
                        if (SalesOrderItems[i].IsSalesOrderLine)
                        {
                            return SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail;
                        }
                        else
                        if (SalesOrderItems[i].IsSalesOrderDetail)
                        {
                            return SalesOrderItems[i].SalesOrderDetail;
                        }
                        else
                        {
                            if (SalesOrderItems[i].IsSalesOrderDetailItem)
                            {
                                return SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail;
                            }
                        }
                    }

                    // rien trouvé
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

    }

    /// <summary>
    /// Navigation payload read by InitializeAsync; every member is used once the dialog is open.
    /// </summary>
    public class SalesOrderSideDishDialogConfig
    {
        public SalesOrder SalesOrder { get; set; }
        /// <summary>
        /// Side dishes are attached to this detail, and their quantity and level come from it.
        /// </summary>
        public SalesOrderDetail ParentSalesOrderDetail { get; set; }
        /// <summary>
        /// Passed unchanged to AddDetailToSalesOrderDetail alongside the parent.
        /// </summary>
        public SalesOrderDetail RootSalesOrderDetail { get; set; }
        /// <summary>
        /// The page of products shown in the grid for picking side dishes.
        /// </summary>
        public ProductPage ProductPage { get; set; }
    }
}
