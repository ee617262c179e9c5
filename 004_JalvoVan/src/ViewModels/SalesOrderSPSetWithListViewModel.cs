/*
 * Lets the user fill in the chosen items of each set line on a sales order, one set at a time.
 * InitializeAsync reads the dialog config, rebuilds the list of set lines from the order, picks a
 * starting set and may auto-fill pages that offer a single product. Selecting a set goes through
 * SelectedSetSalesOrderDetail, whose setter reloads that set's product pages and the item rows
 * under it through RefreshRightPanel. Adds, quantity changes and removals go through the order
 * detail manager, after which rows, the set list and the completion counts are recomputed.
 * CheckIfCompleted and IsAllcompleted decide which page or set to show next and whether TryOkClose
 * ends the dialog through FinalStep.
 */
using JalvoVan.Models;
using JalvoVan.Services.Navigation;
using JalvoVan.ViewModels.Base;
using JalvoVan.Views.Orders;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

using Brimera.Objects;
using Brimera.ApplicationObjects;

namespace JalvoVan.ViewModels
{
    public class SalesOrderSPSetWithListViewModel : DialogViewModelBase<SalesOrderSPSetWithListViewModel>
    {
        /// <summary>
        /// Digits typed on the numeric pad. CharCommand appends to it and empties it once it passes
        /// five characters, so GetValue never reads more than five digits.
        /// </summary>
        private string _Value;
        /// <summary>
        /// Cleared while an add workflow runs and set again when it reports back, so a second tap
        /// cannot start a parallel add. The constructor and OnAppearing set it to true.
        /// </summary>
        private bool _IsCommandEnabled;
        /// <summary>
        /// Dialog input holding the sales order, the parent set detail, the current product and the
        /// SetToDirectLevelEnabled flag. Several handlers replace Data.SalesOrder with the order
        /// returned by the manager.
        /// </summary>
        private SalesOrderSPSetWithListDialogConfig _Data;
        /// <summary>
        /// Set lines of the order, in order date order, rebuilt by RefreshAllSetSalesOrderDetails.
        /// NextItem, NextCommand and ChangeQtySet move through it by index.
        /// </summary>
        private ObservableCollection<SalesOrderDetail> _AllSetSalesOrderDetails;
        /// <summary>
        /// Several paths write this field directly to skip the setter's refresh and then refresh
        /// themselves, so the panel is not loaded twice or mid-change.
        /// </summary>
        private SalesOrderDetail _SelectedSetSalesOrderDetail;
        /// <summary>
        /// One page per ProductSetPage of the selected set's product, in cache order.
        /// InternalCheckIfCompleted treats entry i as level-in-set i+1.
        /// </summary>
        private ObservableCollection<ProductPage> _ProductPages;
        private ProductPage _CurrentProductPage;
        /// <summary>
        /// Changed only through CurrentPriceType, which also copies it into ProductPageHolder.
        /// NewCommand uses it to list and price set products.
        /// </summary>
        private int _CurrentPriceType;
        /// <summary>
        /// Created in InitializeAsync. It must exist before CurrentProductPage is set or
        /// RefreshProductItems runs, since both call into it.
        /// </summary>
        private ProductPageHolder _ProductPageHolder;
        /// <summary>
        /// Maps each loaded page to its ProductSetPage so the add path can read the level-in-set
        /// Index for the current page. LoadProductPages clears and refills it. Each page may appear
        /// only once per set, because Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<ProductPage, ProductSetPage> ProductPageToProductSetPage_Dic = new Dictionary<ProductPage, ProductSetPage>();
        /// <summary>
        /// Rows shown for the selected set, built by RefreshSalesOrderItems. Its setter keeps the
        /// selected row's position across rebuilds.
        /// </summary>
        private ObservableCollection<SalesOrderItem> _SalesOrderItems;
        private SalesOrderItem _SelectedSalesOrderItem;
        /// <summary>
        /// Product buttons for CurrentProductPage, taken from ProductPageHolder ordered by index.
        /// </summary>
        private List<ProductItemHolder> _ProductItemHolders;
        private ProductItemHolder _SelectedProductItemHolder;
        /// <summary>
        /// True when the page area is shown enlarged. The CurrentProductPage setter clears it and
        /// sets it again only when no page is current.
        /// </summary>
        private bool _IsMaxVisibility;
        private bool _IsNumPanVisible;
        /// <summary>
        /// The next command fields cache their commands so each getter returns the same instance.
        /// The other commands in this class are built anew on every get.
        /// </summary>
        private Xamarin.Forms.Command<SalesOrderItem> _DeleteSalesOrderDetailCommand;
        private Xamarin.Forms.Command<SalesOrderItem> _RemoveSalesOrderDetailCommand;
        private Xamarin.Forms.Command<SalesOrderItem> _AddSalesOrderDetailCommand;
        /// <summary>
        /// Shows the set picker list. The SelectedSetSalesOrderDetail setter and ValidSetCommand
        /// hide it.
        /// </summary>
        private bool _IsSetListVisible;
        private Xamarin.Forms.Command<SalesOrderItem> _MoveToNextLevelCommand;
        private Xamarin.Forms.Command<SalesOrderItem> _MoveToPreviousLevelCommand;

        /// <summary>
        /// Starts enlarged and with commands enabled, before any data is loaded.
        /// </summary>
        public SalesOrderSPSetWithListViewModel()
            : base()
        {
            _IsMaxVisibility = true;
            _IsCommandEnabled = true;
        }

        /// <summary>
        /// Clears Value before toggling, so digits typed before the pad was hidden are not kept.
        /// </summary>
        public ICommand ToggleShowNumPan
        {
            get
            {
                return new Command(() =>
                {
                    Value = string.Empty;
                    IsNumPanVisible = !IsNumPanVisible;
                });
            }
        }

        public string Value
        {
            get { return _Value; }
            set { SetProperty(ref _Value, value); }
        }

        /// <summary>
        /// Appends the tapped character. Example: Value "12345" plus "6" gives six characters, so
        /// Value becomes empty and the sixth digit is lost with the rest.
        /// </summary>
        public ICommand CharCommand
        {
            get
            {
                return new Command<string>((string c) =>
                {
                    Value += c;
                    if (Value.Length > 5)
                        Value = string.Empty;
                });
            }
        }

        public ICommand ResetCharCommand
        {
            get
            {
                return new Command(() =>
                {
                    Value = string.Empty;
                });
            }
        }

        /// <summary>
        /// Called right after GetValue so the next add starts from the default quantity of 1.
        /// </summary>
        private void ClearValue()
        {
            Value = string.Empty;
        }

        public bool IsCommandEnabled
        {
            get { return _IsCommandEnabled; }
            set { SetProperty(ref _IsCommandEnabled, value); }
        }

        /// <summary>
        /// Re-enables the commands each time the page shows, in case a workflow left them disabled.
        /// </summary>
        public override void OnAppearing()
        {
            IsCommandEnabled = true;
        }

        public SalesOrderSPSetWithListDialogConfig Data
        {
            get { return _Data; }
            set { SetProperty(ref _Data, value); }
        }

        /// <summary>
        /// Set by InitializeAsync when the parent set has no children yet. The next
        /// RefreshRightPanel reads both flags and clears them, so the auto-fill runs once.
        /// </summary>
        private bool TryAutoComplete { get; set; }
        private bool TryQuitAfterAutoComplete { get; set; }

        /// <summary>
        /// Order matters here. The set list is built first, then the page holder that page
        /// selection needs, then the direct-level flag, and only then is a start set chosen and the
        /// panel loaded through NextItem.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            if ((navigationData != null) && (navigationData is SalesOrderSPSetWithListDialogConfig))
            {
                Data = navigationData as SalesOrderSPSetWithListDialogConfig;

                // The selection is still null at this point, so the rebuild matches nothing and
                // leaves no set selected. The start set is chosen below.
                await RefreshAllSetSalesOrderDetails();
                // Must exist before NextItem, because loading pages sets CurrentProductPage, whose
                // setter calls into the holder.
                ProductPageHolder = new ProductPageHolder(20, 5);
                ProductPageHolder.CurrentPriceType = PriceTypeMode.COMPO.Id;
                IsNumPanVisible = SettingsService.ShowNumPad;

                // Done before a set is selected, so the first completion check and the add path
                // see the current flag.
                RecomputeSetToDirectLevelEnabled();

                // Runs only when nothing is selected and there is at least one set.
                if (SelectedSetSalesOrderDetail == null && AllSetSalesOrderDetails.Count > 0)
                {
                    if (Data.ParentSalesOrderDetail != null)
                    {
                        // When the config's parent is not found in the rebuilt list, the first set
                        // is taken instead. The field is written directly, so nothing loads until
                        // NextItem below.
                        int index = AllSetSalesOrderDetails.IndexOf(Data.ParentSalesOrderDetail);
                        if (index >= 0)
                            _SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[index];
                        else
                            _SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[0];

                        // A parent with no children gets its single-choice pages auto-filled on
                        // the first refresh. The dialog then tries to close if the set was still
                        // empty before the fill.
                        if (Data.ParentSalesOrderDetail.SalesOrderDetails == null || Data.ParentSalesOrderDetail.SalesOrderDetails.Length == 0)
                        {
                            TryAutoComplete = true;
                            TryQuitAfterAutoComplete = true;
                        }
                    }
                    else
                    {
                        _SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[0];
                    }

                    // Passing false keeps NextItem from closing the dialog. It picks the first
                    // incomplete set at or after the chosen one, falling back to the first
                    // incomplete set or the current one, and loads the panel.
                    NextItem(false);
                }
            }

            // Read again outside the branch so the pad setting also applies when the navigation
            // data is not a config.
            IsNumPanVisible = SettingsService.ShowNumPad;
        }

        /// <summary>
        /// The setter raises the change without comparing values, so assigning the same collection
        /// still notifies the view.
        /// </summary>
        public ObservableCollection<SalesOrderDetail> AllSetSalesOrderDetails 
        {
            get { return _AllSetSalesOrderDetails; }
            set
            {
                _AllSetSalesOrderDetails = value;
                OnPropertyChanged("AllSetSalesOrderDetails");
            }
        }

        /// <summary>
        /// Hides the set picker on every assignment. When the value changes, it points Data.Product
        /// at the set's product and reloads pages and rows. A null value leaves Data.Product as it
        /// was.
        /// </summary>
        public SalesOrderDetail SelectedSetSalesOrderDetail
        {
            get { return _SelectedSetSalesOrderDetail; }
            set
            {
                IsSetListVisible = false;

                SetProperty(ref _SelectedSetSalesOrderDetail, value, "", 
                    () => 
                    {
                        if (_SelectedSetSalesOrderDetail != null)
                        {
                            Data.Product = ASProductManager.GetProductById(_SelectedSetSalesOrderDetail.ProductId);
                        }
                        RefreshRightPanel();
                    });
            }
        }

        /// <summary>
        /// Position of the selected set as one-based index over count. Example: the third of five
        /// sets gives "3/5". A selected set that is not in the list gives "0/5" because IndexOf
        /// returns -1.
        /// </summary>
        public string SetSelectionString
        {
            get
            {
                if (SelectedSetSalesOrderDetail == null) return null;
                else if (AllSetSalesOrderDetails == null) return null;
                else if (AllSetSalesOrderDetails.Count == 0) return null;
                else return string.Format("{0}/{1}", AllSetSalesOrderDetails.IndexOf(SelectedSetSalesOrderDetail) + 1, 
                                                        AllSetSalesOrderDetails.Count);
            }
        }

        /// <summary>
        /// Loads pages and rows for the selected set, then checks completion, which may switch to
        /// the first incomplete page. On the one-time auto-fill path, isQuit is computed before the
        /// fill, because the fill adds children and would otherwise hide that the set started
        /// empty.
        /// </summary>
        private async void RefreshRightPanel()
        {
            if (TryAutoComplete)
            {
                // SelectedSetSalesOrderDetail must be set here. InitializeAsync raises the
                // auto-fill flags only when it has just chosen a set.
                bool isQuit = this.TryQuitAfterAutoComplete && (SelectedSetSalesOrderDetail.SalesOrderDetails == null || SelectedSetSalesOrderDetail.SalesOrderDetails.Length == 0);
                // The flags are cleared before the await, so another refresh during the fill takes
                // the normal path and does not fill twice.
                TryAutoComplete = false;
                TryQuitAfterAutoComplete = false;
                // The additions are awaited, so the pages, items and a possible TryOkClose see them.
                await ExecuteTryAutoComplete();
                LoadProductPages();
                RefreshSalesOrderItems();

                // A set that started empty and has now been auto-filled goes straight to
                // TryOkClose, which closes the dialog if everything is complete.
                if (isQuit)
                    TryOkClose();
                else
                {
                    int? optionalLevel;
                    CheckIfCompleted(out optionalLevel);
                } 
            }
            else
            {
                // Normal path: rows first, then pages. The completion check needs ProductPages
                // loaded for the current set.
                RefreshSalesOrderItems();
                LoadProductPages();
                int? optionalLevel = null;
                CheckIfCompleted(out optionalLevel);
            }
        }

        /// <summary>
        /// Adds the only product of each page that has exactly one product item and is not an
        /// optional choice, provided no child already has that page's level-in-set. Example: pages
        /// starter (one dish), main (three dishes) and drink (one) lead to additions for starter
        /// and drink only. Each add uses the set's quantity.
        /// </summary>
        async Task ExecuteTryAutoComplete()
        {
            if (SelectedSetSalesOrderDetail != null
                && (SelectedSetSalesOrderDetail.SalesOrderDetails == null || SelectedSetSalesOrderDetail.SalesOrderDetails.Length == 0))
            {
                Guid productId = SelectedSetSalesOrderDetail.ProductId;

                // Nothing is added when the set product has no entry in the product set cache.
                if (Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.Contains(productId))
                {
                    ProductSetPage[] productSetPages = Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.GetInstance(productId).ProductSetPages;
                    foreach (ProductSetPage productSetPage in productSetPages)
                    {
                        ProductPage pp = ASProductPageManager.GetProductPage(productSetPage.ProductPageId);
                        List<ProductItem> pis = ASProductItemManager.GetProductItems(productSetPage.ProductPageId);

                        if (pis != null && pis.Count == 1 && !pp.IsOptionalChoice)
                        {
                            bool isLevelEmpty = true;
                            int incompleteLevelInSet = productSetPage.Index;

                            // A set with no children counts every level as empty.
                            if (SelectedSetSalesOrderDetail.SalesOrderDetails != null)
                            {
                                foreach (SalesOrderDetail sod in SelectedSetSalesOrderDetail.SalesOrderDetails)
                                {
                                    if (sod.LevelInSet == incompleteLevelInSet)
                                    {
                                        isLevelEmpty = false;
                                        break;
                                    }
                                }
                            }

                            if (isLevelEmpty)
                            {
                                Guid? productItemId = pis[0].ProductId;
                                Product product = ASProductManager.GetProductById(productItemId.Value);
                                int priceType = 3;
                                double qty = SelectedSetSalesOrderDetail.Qty;
                                string adjective1 = null;
                                string adjective2 = null;
                                string adjective3 = null;
                                bool replaceExisting = false;

                                // Products that are themselves sets or compositions, or that need
                                // customization, are not auto-added, so that page stays for the
                                // user to fill.
                                if (!product.IsSetOrComposition && !product.HasCustomization)
                                {
                                    // The set detail is passed as both parent and root, so the new
                                    // line is a set element directly under the set, at the page's
                                    // order level and set index.
                                    SalesOrderDetailResult sodResult = await ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder,
                                            SelectedSetSalesOrderDetail, SelectedSetSalesOrderDetail, product.ProductId,
                                            DetailTypeFlags.SetElement, product.SetUnitSellPrice, null, priceType,
                                            SelectedSetSalesOrderDetail.Qty, pp.SalesOrderDetailLevel, productSetPage.Index, replaceExisting,
                                            null, adjective1, adjective2, adjective3);

                                    if (sodResult != null)
                                    {
                                        // The field takes the returned root, so the level check on
                                        // the next page sees the child just added. Writing the
                                        // field skips the setter's refresh during the loop.
                                        _SelectedSetSalesOrderDetail = sodResult.RootSalesOrderDetail;
                                    }

                                }

                                adjective1 = null;
                                adjective2 = null;
                                adjective3 = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called by the view to enlarge or restore the page area, both through IsMaxVisibility.
        /// </summary>
        internal void MaxVisibility()
        {
            IsMaxVisibility = true;
        }

        internal void NormalVisibility()
        {
            IsMaxVisibility = false;
        }

        public ObservableCollection<ProductPage> ProductPages
        {
            get { return _ProductPages; }
            set { SetProperty(ref _ProductPages, value); }
        }

        /// <summary>
        /// Every assignment clears the enlarged view, even the same page. A null page enlarges it
        /// again. A new page reloads the product buttons through the holder.
        /// </summary>
        public ProductPage CurrentProductPage
        {
            get { return _CurrentProductPage; }
            set
            {
                IsMaxVisibility = false;
                if (_CurrentProductPage == value) return;
                SetProperty(ref _CurrentProductPage, value, null);
                if (_CurrentProductPage == null)
                {
                    IsMaxVisibility = true;
                }
                else
                {
                    RefreshProductPageHolder(_CurrentProductPage);
                }
            }
        }

        /// <summary>
        /// ProductPageHolder must exist before this is set, since the value is copied into it.
        /// </summary>
        public int CurrentPriceType
        {
            get { return _CurrentPriceType; }
            set
            {
                _CurrentPriceType = value;
                ProductPageHolder.CurrentPriceType = _CurrentPriceType;
                OnPropertyChanged("CurrentPriceType");
            }
        }

        /// <summary>
        /// Points the holder at the page and rebuilds the button list ordered by index.
        /// </summary>
        private void RefreshProductPageHolder(ProductPage productPage)
        {
            ProductPageHolder.ProductPage = productPage;
            ProductItemHolders = ProductPageHolder.GetProductItemHoldersOrderByIndex(true);
        }

        /// <summary>
        /// Moves to the previous page and stays put at the first one. A current page not in the
        /// list gives index -2, so nothing moves. ProductPages must be loaded.
        /// </summary>
        internal void LeftProductPage()
        {
            int index = ProductPages.IndexOf(CurrentProductPage);
            index--;
            if (index >= 0)
            {
                CurrentProductPage = ProductPages[index];
            }
        }

        /// <summary>
        /// Moves to the next page and stays put at the last one. A current page not in the list
        /// gives index 0, so the first page is shown.
        /// </summary>
        internal void RightProductPage()
        {
            int index = ProductPages.IndexOf(CurrentProductPage);
            index++;
            if (index < ProductPages.Count)
            {
                CurrentProductPage = ProductPages[index];
            }
        }

        public ProductPageHolder ProductPageHolder
        {
            get { return _ProductPageHolder; }
            set { SetProperty(ref _ProductPageHolder, value); }
        }

        /// <summary>
        /// Rebuilds the page list and the page-to-set-page map from the cache for the selected
        /// set's product. The map is filled before CurrentProductPage is set, so the add path can
        /// look up the page's index as soon as it is shown.
        /// </summary>
        private void LoadProductPages()
        {
            if (SelectedSetSalesOrderDetail != null)
            {
                Guid productId = SelectedSetSalesOrderDetail.ProductId;

                ObservableCollection<ProductPage> _productPages = new ObservableCollection<ProductPage>();
                ProductPageToProductSetPage_Dic.Clear();

                if (Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.Contains(productId))
                {
                    ProductSetPage[] productSetPages = Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.GetInstance(productId).ProductSetPages;
                    foreach (ProductSetPage productSetPage in productSetPages)
                    {
                        ProductPage pp = ASProductPageManager.GetProductPage(productSetPage.ProductPageId);
                        ProductPageToProductSetPage_Dic.Add(pp, productSetPage);
                        _productPages.Add(pp);
                    }
                }

                // With no pages, the list is empty and CurrentProductPage keeps its previous
                // value.
                ProductPages = _productPages;

                if (ProductPages.Count > 0)
                    CurrentProductPage = ProductPages[0];
            }
            else
            {
                // No set selected: both are cleared, and the CurrentProductPage setter enlarges
                // the page area.
                ProductPages = null;
                CurrentProductPage = null;
            }
        }

        /// <summary>
        /// Remembers the old position of the selected row and reselects the row at that position,
        /// or the nearest one above, after swapping the list. This happens only when the old list,
        /// the new list and the old selection are all present.
        /// </summary>
        public ObservableCollection<SalesOrderItem> SalesOrderItems
        {
            get { return _SalesOrderItems; }
            set 
            {
                int lastKnownIndex = -1;
                if (_SelectedSalesOrderItem != null && value != null && _SalesOrderItems != null) lastKnownIndex = _SalesOrderItems.IndexOf(_SelectedSalesOrderItem);
                _SalesOrderItems = value;
                OnPropertyChanged("SalesOrderItems");
                if (lastKnownIndex >= 0) TrySelectSalesOrderItem(lastKnownIndex);
            }
        }

        /// <summary>
        /// Clears the selection, then walks down from the given index until it fits the list.
        /// Example: index 4 in a list of three rows decrements to 2 and selects the last row.
        /// Returns the index used, or -1 for an empty list or a negative input.
        /// </summary>
        private int TrySelectSalesOrderItem(int lastKnownIndex)
        {
            SelectedSalesOrderItem = null;

            if (lastKnownIndex >= 0)
            {
                do
                {
                    if (SalesOrderItems.Count > lastKnownIndex) SelectedSalesOrderItem = SalesOrderItems[lastKnownIndex];
                    else lastKnownIndex--;
                }
                while (SelectedSalesOrderItem == null && lastKnownIndex >= 0);
            }

            return lastKnownIndex;
        }

        /// <summary>
        /// Set by the row handlers and restored by TrySelectSalesOrderItem and SetSelectedItem
        /// after each rebuild.
        /// </summary>
        public SalesOrderItem SelectedSalesOrderItem
        {
            get { return _SelectedSalesOrderItem; }
            set { SetProperty(ref _SelectedSalesOrderItem, value); }
        }

        /// <summary>
        /// Order level of the selected row. A level row gives its own level, and any other row
        /// gives the level of the nearest order line or detail item above it. If none is found, the
        /// order's LevelCount is used, and if nothing is selected, 0.
        /// </summary>
        public int GetCurrentSalesOrderDetailLevel()
        {
            int level = 0;
            if (SelectedSalesOrderItem != null)
            {
                if (SelectedSalesOrderItem.IsSalesOrderDetailLevel)
                {
                    level = SelectedSalesOrderItem.SalesOrderDetailLevel.Level;
                }
                else
                {
                    SalesOrderDetail sod = GetLastSalesOrderDetailFromSelectedItem(SelectedSalesOrderItem);
                    if (sod != null)
                        level = sod.Level;
                    else
                        level = Data.SalesOrder.LevelCount;
                }
            }

            return level;
        }

        /// <summary>
        /// Walks up from the item, the item included, to the nearest row whose detail carries the
        /// set flag. It falls back to the first such row in the list, then to the config's parent,
        /// when the item is null, not listed or has no set row above it.
        /// </summary>
        private SalesOrderDetail GetParentSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                int current_index = SalesOrderItems.IndexOf(item);
                if (current_index >= 0)
                {
                    SalesOrderItem currentItem;
                    for (int i = current_index; i >= 0; i--)
                    {
                        currentItem = SalesOrderItems[i];
                        if (currentItem.IsSalesOrderLine && currentItem.SalesOrderLine.OriginalSalesOrderDetail.HasSetFlag)
                        {
                            return currentItem.SalesOrderLine.OriginalSalesOrderDetail;
                        }
                        else if (currentItem.IsSalesOrderDetail && currentItem.SalesOrderDetail.HasSetFlag)
                        {
                            return currentItem.SalesOrderDetail;
                        }
                        else if (currentItem.IsSalesOrderDetailItem && currentItem.SalesOrderDetailItem.OriginalSalesOrderDetail.HasSetFlag)
                        {
                            return currentItem.SalesOrderDetailItem.OriginalSalesOrderDetail;
                        }
                    }

                    return GetFirstSalesOrderDetail();
                }
                else
                {
                    return GetFirstSalesOrderDetail();
                }
            }
            else
            {
                return GetFirstSalesOrderDetail();
            }
        }

        /// <summary>
        /// Scans from the top for the first row whose detail carries the set flag. With no such
        /// row, or no rows at all, it returns the config's parent.
        /// </summary>
        private SalesOrderDetail GetFirstSalesOrderDetail()
        {
            if (SalesOrderItems != null)
            {
                SalesOrderItem currentItem;
                for (int i = 0; i < SalesOrderItems.Count; i++)
                {
                    currentItem = SalesOrderItems[i];
                    if (currentItem.IsSalesOrderLine && currentItem.SalesOrderLine.OriginalSalesOrderDetail.HasSetFlag)
                    {
                        return currentItem.SalesOrderLine.OriginalSalesOrderDetail;
                    }
                    else if (currentItem.IsSalesOrderDetail && currentItem.SalesOrderDetail.HasSetFlag)
                    {
                        return currentItem.SalesOrderDetail;
                    }
                    else if (currentItem.IsSalesOrderDetailItem && currentItem.SalesOrderDetailItem.OriginalSalesOrderDetail.HasSetFlag)
                    {
                        return currentItem.SalesOrderDetailItem.OriginalSalesOrderDetail;
                    }
                }

                return Data.ParentSalesOrderDetail;
            }
            else
            {
                return Data.ParentSalesOrderDetail;
            }
        }

        /// <summary>
        /// Walks up from the item, the item included, to the nearest order line or detail item and
        /// returns its detail. Adjective, offer and level rows resolve this way to the line they
        /// sit under. Returns null when the item is null, not listed or has no such row above.
        /// </summary>
        private SalesOrderDetail GetLastSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                int current_index = SalesOrderItems.IndexOf(item);
                if (current_index >= 0)
                {
                    SalesOrderItem currentItem;
                    for (int i = current_index; i >= 0; i--)
                    {
                        currentItem = SalesOrderItems[i];
                        if (currentItem.IsSalesOrderLine)
                        {
                            return currentItem.SalesOrderLine.OriginalSalesOrderDetail;
                        }
                        else if (currentItem.IsSalesOrderDetailItem)
                        {
                            return currentItem.SalesOrderDetailItem.OriginalSalesOrderDetail;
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
        /// Rebuilds the buttons for the holder's current page and refreshes their stock values, for
        /// example after a quantity change.
        /// </summary>
        internal virtual void RefreshProductItems()
        {
            ProductItemHolders = ProductPageHolder.GetProductItemHoldersOrderByIndex(true);
            ProductPageHolder.RefreshStockProperties();
        }

        public List<ProductItemHolder> ProductItemHolders
        {
            get { return _ProductItemHolders; }
            set { SetProperty(ref _ProductItemHolders, value); }
        }

        public ProductItemHolder SelectedProductItemHolder
        {
            get { return _SelectedProductItemHolder; }
            set { SetProperty(ref _SelectedProductItemHolder, value); }
        }

        /// <summary>
        /// Quantity for the next add, taken from the pad. An empty Value gives 1, "3" gives 3, and
        /// text that does not parse gives 0, because TryParse sets its output to 0 on failure.
        /// </summary>
        private int GetValue()
        {
            int val = 1;
            if (!string.IsNullOrEmpty(Value))
            {
                int.TryParse(Value, out val);
            }
            return val;
        }

        /// <summary>
        /// Acts only while the flag is true, so this method never turns it back on. It scans the
        /// order's details in linear order and turns the flag off when it finds a set element above
        /// level 0 that is not a set line and whose send status is below InPreparation. Example:
        /// such an element at level 2 gives 2, which disables direct level.
        /// </summary>
        private void RecomputeSetToDirectLevelEnabled()
        {
            if (Data.SetToDirectLevelEnabled)
            {
                var seds = ASSalesOrderDetailManager.GetLinearSalesOrderDetails(Data.SalesOrder).Result;
                int firstLevelWithElements = 0;
                foreach (var sed in seds)
                {
                    if (sed.SendStatus < (int)ESendStatus.InPreparation && sed.Level > 0 && !sed.IsSetSalesOrderDetailType && sed.HasSetElementDetailFlag)
                    {
                        firstLevelWithElements = sed.Level;
                        break;
                    }
                }
                Data.SetToDirectLevelEnabled = firstLevelWithElements == 0;
            }
        }

        /// <summary>
        /// Adds the tapped product to the selected set. It checks the product exists and that stock
        /// allows the pad quantity, then runs the add workflow and creates the set element.
        /// Follow-up editors run for adjectives, modifiers, composition or side dish, each ending
        /// in FinishSalesOrderDetailAction.
        /// </summary>
        public ICommand ProductItemHolderSelectedCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (SelectedSetSalesOrderDetail == null) return;

                    if (SelectedProductItemHolder != null)
                    {
                        Guid? productId = SelectedProductItemHolder.ProductItem.ProductId;
                        Product product = Models.ASProductManager.GetProductById(productId.Value);

                        if (product == null)
                        {
                            await DialogService.ShowAlertAsync("Veuillez recharger la programmation", "Produit inexistant", "Fermer");
                            return;
                        }

                        // The quantity is read before the pad is cleared, so the next tap starts
                        // again from 1.
                        double _qty = GetValue();
                        ClearValue();

                        decimal? remainingQty = SelectedProductItemHolder.ProductItem.RemainingQty;
                        int? outOfStockAction = SelectedProductItemHolder.ProductItem.OutOfStockAction;

                        // Refused only when all of these hold: a known remaining quantity, a
                        // stock-bound product, an out-of-stock action of NoSold, and remaining
                        // below the quantity. Example: remaining 2 and quantity 3 is refused,
                        // remaining 3 and quantity 3 passes.
                        if (remainingQty.HasValue
                                && product.IsStockBinding
                                && outOfStockAction.HasValue
                                        && outOfStockAction.Value == OutOfStockActionObject.NoSold.Code
                                        && remainingQty.Value < (decimal)_qty
                            )
                        {
                            await DialogService.ShowAlertAsync("Qté en stock insuffisante pour commander", null, "Fermer");
                            return;
                        }


                        // The set is captured at tap time, so the element goes under that set even
                        // if the selection changes while the workflow runs.
                        SalesOrderDetail parentSalesOrderDetail = SelectedSetSalesOrderDetail;
                        int level = CurrentProductPage.SalesOrderDetailLevel;

                        // When direct level is still allowed, items from optional pages are put at
                        // level 0 instead of the page's level.
                        if (Data.SetToDirectLevelEnabled && CurrentProductPage.IsOptionalChoice)
                        {
                            level = 0;
                        }

                        // Disabled until the workflow callback runs, which turns it back on first.
                        IsCommandEnabled = false;
                        var vm = new _SalesOrderDetailAddViewModel(
                                        Data.SalesOrder,
                                        product,
                                        productConfigurationId: null,
                                        qty: _qty,
                                        priceType: PriceTypeMode.COMPO.Id,
                                        unitPrice: SelectedProductItemHolder.UnitPrice,
                                        salesOrderDetailLevel: level,
                                        null
                                        );

                        vm.RunWorkFlow(async (bool result, AddingSalesOrderDetailInfo addingSalesOrderDetailInfo) =>
                        {
                            IsCommandEnabled = true;
                            SelectedProductItemHolder = null;

                            // A null info means the workflow ended without a product to add. A
                            // false result only shows the error message when there is one.
                            if (addingSalesOrderDetailInfo == null) return;

                            if (!result)
                            {
                                if (addingSalesOrderDetailInfo.IsInError && !string.IsNullOrEmpty(addingSalesOrderDetailInfo.ErrorMessage))
                                {
                                    await DialogService.ShowNotificationAsync(addingSalesOrderDetailInfo.ErrorMessage);
                                }
                                return;
                            }

                            // Products that need adjectives are added here and then sent to the
                            // adjective dialog. They skip the modifier, composition and side dish
                            // chain below unless the dialog sends them on.
                            if ((product.IsAdjectiveRequired || product.IsAdjective2Required) || product.IsAdjective3Required)
                            {
                                List<SalesOrderDetail> sods = new List<SalesOrderDetail>();
                                // In individual mode, a compliant product with at least two units
                                // becomes several lines of 1 each, so each unit gets its own
                                // adjectives. Example: quantity 3 gives three lines. The cast
                                // truncates, so 2.5 gives two lines.
                                if (SettingsService.AdjectiveMode == (int)EAdjectiveMode.Individual && Math.Abs(addingSalesOrderDetailInfo.Qty) >= 2 && product.IsAdjectiveCompliant)
                                {
                                    int intQty = (int)addingSalesOrderDetailInfo.Qty;
                                    for (int i = intQty; i > 0; i--)
                                    {
                                        SalesOrderDetailResult sodResult = await ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder,
                                            parentSalesOrderDetail, parentSalesOrderDetail,
                                            product.ProductId, DetailTypeFlags.SetElement, addingSalesOrderDetailInfo.UnitPrice,
                                            addingSalesOrderDetailInfo.ProductConfigurationId, addingSalesOrderDetailInfo.PriceType,
                                            1, level, ProductPageToProductSetPage_Dic[CurrentProductPage].Index, false, addingSalesOrderDetailInfo.GuestName, null, null, null);

                                        if (sodResult != null)
                                        {
                                            sods.Add(sodResult.SalesOrderDetail);
                                        }
                                    }
                                }
                                else
                                {
                                    SalesOrderDetailResult sodResult = await ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder,
                                            parentSalesOrderDetail, parentSalesOrderDetail,
                                            product.ProductId, DetailTypeFlags.SetElement, addingSalesOrderDetailInfo.UnitPrice,
                                            addingSalesOrderDetailInfo.ProductConfigurationId, addingSalesOrderDetailInfo.PriceType,
                                            addingSalesOrderDetailInfo.Qty, level, ProductPageToProductSetPage_Dic[CurrentProductPage].Index, false, addingSalesOrderDetailInfo.GuestName, null, null, null);

                                    if (sodResult != null)
                                    {
                                        sods.Add(sodResult.SalesOrderDetail);
                                    }
                                }
                                // The adjective dialog is opened on the UI thread through
                                // Device.BeginInvokeOnMainThread.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    SelectedProductItemHolder = null;
                                    EditAdjectivesIndividually(sods, product);
                                });
                                return;
                            }

                            // Single add. Then the first editor that applies runs: modifiers, then
                            // composition, then side dish. Otherwise the add is finished directly.
                            SalesOrderDetailResult sodResult2 = await ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder,
                                parentSalesOrderDetail, parentSalesOrderDetail, 
                                product.ProductId, DetailTypeFlags.SetElement, addingSalesOrderDetailInfo.UnitPrice, 
                                addingSalesOrderDetailInfo.ProductConfigurationId, addingSalesOrderDetailInfo.PriceType,
                                        addingSalesOrderDetailInfo.Qty, level, ProductPageToProductSetPage_Dic[CurrentProductPage].Index, false, addingSalesOrderDetailInfo.GuestName, null, null, null);

                            SelectedProductItemHolder = null;

                            if (product.IsModifierRequired)
                                EditProductModifier(sodResult2.SalesOrderDetail, true);
                            else if (product.IsCompositionRequired)
                                EditComposition(sodResult2.SalesOrderDetail, product);
                            else if (product.IsSideDishRequired)
                                EditSideDish(sodResult2.SalesOrderDetail, product);
                            else
                            {
                                FinishSalesOrderDetailAction(sodResult2.SalesOrderDetail);
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Shows the modifier picker for one detail. On OK the chosen options are added under the
        /// selected set, and the last returned detail is finished. On cancel a new detail is
        /// deleted, an existing one is kept, and the action is finished with no detail to select.
        /// </summary>
        private void EditProductModifier(SalesOrderDetail salesOrderDetail, bool isNew)
        {
            List<AddSalesOrderDetailInfo> addInfos = new List<AddSalesOrderDetailInfo>();
            AddSalesOrderDetailInfo addInfo = ASSalesOrderDetailManager.ConvertToAddInfos(salesOrderDetail);
            addInfos.Add(addInfo);
            Product prod = ASProductManager.GetProductById(salesOrderDetail.ProductId);
            _SelectProductModifierViewModel vm = new _SelectProductModifierViewModel(addInfos, prod);
            vm.RunWorkFlow(async (bool? result) =>
            {
                if (result == true)
                {
                    SalesOrderDetailsResult addProductsResult = await ASSalesOrderDetailManager.AddProductsToSalesOrder(addInfos, Data.SalesOrder, SelectedSetSalesOrderDetail, SelectedSetSalesOrderDetail);

                    if (addProductsResult != null && addProductsResult.SalesOrderDetails != null && addProductsResult.SalesOrderDetails.Length != 0)
                        FinishSalesOrderDetailAction(addProductsResult.SalesOrderDetails[addProductsResult.SalesOrderDetails.Length - 1]);
                    else
                        FinishSalesOrderDetailAction(null);
                }
                else
                {
                    if (isNew)
                    {
                        await ASSalesOrderDetailManager.DeleteSalesOrderDetailOfflineAsync(Data.SalesOrder, salesOrderDetail);
                    }
                    FinishSalesOrderDetailAction(null);
                }
            });
        }

        /// <summary>
        /// A category ending in a comma, such as "A,", opens the dialog in free mode. After the
        /// dialog, a single detail continues to composition or side dish when needed, and several
        /// details finish with the last one added.
        /// </summary>
        private async void EditAdjectivesIndividually(List<SalesOrderDetail> sods, Product product)
        {
            bool isFreeMode = !string.IsNullOrEmpty(product.AdjectiveCategory) && product.AdjectiveCategory.EndsWith(",");

            await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(new SalesOrderAdjectiveDialogConfig
            {
                SalesOrder = Data.SalesOrder,
                IsFreeMode = isFreeMode,
                SalesOrderDetails = sods,
                AdjectiveCategories = ASAdjectiveManager.GetRequiredAdjectiveCategories(product.ProductId)
            }, async (bool? dialogResult, SalesOrderAdjectiveDialogViewModel vm) =>
            {
                await NavigationService.CloseDialogAsync();

                if (vm.Data.SalesOrderDetails.Count == 1)
                {
                    if (product.IsCompositionRequired)
                        EditComposition(vm.Data.SalesOrderDetails[0], product);
                    else if (product.IsSideDishRequired)
                        EditSideDish(vm.Data.SalesOrderDetails[0], product);
                    else
                    {
                        FinishSalesOrderDetailAction(vm.Data.SalesOrderDetails[0]);
                    }
                }
                else
                {
                    FinishSalesOrderDetailAction(sods[sods.Count - 1]);
                }
            });
        }

        /// <summary>
        /// Rows are rebuilt before selecting, so SetSelectedItem finds the new row. After stock and
        /// completion status are updated, TryOkClose may move to another page or set, or close the
        /// dialog.
        /// </summary>
        private void FinishSalesOrderDetailAction(SalesOrderDetail salesOrderDetail)
        {
            RefreshSalesOrderItems();
            if (salesOrderDetail != null) SetSelectedItem(salesOrderDetail.SalesOrderDetailId);
            ProductPageHolder.RefreshStockProperties();

            ASSalesOrderDetailManager.UpdateSalesOrderDetailCompletionStatus(Data.SalesOrder);

            TryOkClose();
        }

        /// <summary>
        /// Does nothing more when the current set is incomplete, beyond CheckIfCompleted moving to
        /// its missing page. When it is complete and all sets pass IsAllcompleted, the dialog
        /// closes only if the order reports all sets completed. Otherwise the set reported as short
        /// is selected.
        /// </summary>
        private void TryOkClose()
        {
            int? optionalLevel;
            if (CheckIfCompleted(out optionalLevel))
            {
                SalesOrderDetail incompleteSet = null;
                if (IsAllcompleted(out incompleteSet))
                {
                    if (Data.SalesOrder.AreSetCompleted)
                        FinalStep(true);
                    else
                    {
                        if (incompleteSet != null)
                            SelectedSetSalesOrderDetail = incompleteSet;
                    }
                }
                else
                {
                    // A set that is short only on an optional page stays selected. Otherwise the
                    // set IsAllcompleted reported becomes the selection, and the validation text
                    // is shown briefly.
                    if (optionalLevel == null)
                        SelectedSetSalesOrderDetail = incompleteSet;
                    if (!string.IsNullOrEmpty(ValidationMessage))
                        DialogService.ShowToastAsync(ValidationMessage, 2);
                }
            }
        }

        /// <summary>
        /// Passes when every unfinished set has enough filled choices once its optional pages count
        /// as filled. Example: 3 choices needed, 2 filled and one optional page gives 2+1, which is
        /// not under 3, so it passes, yet the set is still reported as short. With 1 filled it
        /// fails and the scan stops at that set.
        /// </summary>
        private bool IsAllcompleted(out SalesOrderDetail incompleteSet)
        {
            bool ok = true;
            incompleteSet = null;
            foreach (SalesOrderDetail sodset in AllSetSalesOrderDetails)
            {
                // Relies on the SetDetailCount, NbOfChoiceInSet and completion values that
                // InternalCheckIfCompleted wrote, so sets never checked in this dialog keep their
                // stored counts.
                if (!sodset.IsSetCompleted)
                {
                    Guid productId = sodset.ProductId;
                    int optionalCount = 0;
                    if (Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.Contains(productId))
                    {
                        ProductSetPage[] productSetPages = Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.GetInstance(productId).ProductSetPages;
                        foreach (ProductSetPage productSetPage in productSetPages)
                        {
                            ProductPage pp = ASProductPageManager.GetProductPage(productSetPage.ProductPageId);
                            if (pp.IsOptionalChoice)
                                optionalCount++;
                        }
                    }

                    // Records the last set seen that is short of its required choices, even when
                    // its optional pages make up the gap.
                    if (sodset.SetDetailCount < sodset.NbOfChoiceInSet)
                        incompleteSet = sodset;

                    if ((sodset.SetDetailCount + optionalCount) < sodset.NbOfChoiceInSet)
                    {
                        ok = false;
                    }

                    if (!ok)
                        break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Rows for the selected set's children, grouped by the order's level count. An empty list
        /// is used when no set is selected or it has no children. The change raised afterwards
        /// makes views bound to the set re-read it.
        /// </summary>
        private void RefreshSalesOrderItems()
        {
            int salesOrderLevelCount = Data.SalesOrder.LevelCount;
            if (SelectedSetSalesOrderDetail == null || SelectedSetSalesOrderDetail.SalesOrderDetails == null)
            {
                SalesOrderItems = new ObservableCollection<SalesOrderItem>();
            }
            else
            {
                SalesOrderItems = ASSalesOrderDetailManager.GetSalesOrderItemsByLevel(SelectedSetSalesOrderDetail.SalesOrderDetails, salesOrderLevelCount, false, false, true);
            }

            OnPropertyChanged("SelectedSetSalesOrderDetail");
        }

        /// <summary>
        /// Selects the first row whose id matches. With no match, the selection stays as it was.
        /// </summary>
        public virtual void SetSelectedItem(Guid itemId)
        {
            if (SalesOrderItems == null) return;
            foreach (SalesOrderItem item in SalesOrderItems)
            {
                if (item.GetItemId() == itemId)
                {
                    SelectedSalesOrderItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Sent items, composition elements and items with modifiers are refused with a toast and
        /// no finish step. A product without an extra page is finished as is. Otherwise the side
        /// dish dialog opens, and the detail is finished after it closes whatever its result.
        /// </summary>
        private async void EditSideDish(SalesOrderDetail salesOrderDetail, Product product)
        {
            if (salesOrderDetail.SendStatus >= (int)ESendStatus.Requested)
            {
                DialogService.ShowToastAsync("Article déjà envoyé", 2);
                return;
            }

            if (salesOrderDetail.HasCompoElementDetailFlag)
            {
                DialogService.ShowToastAsync("Supplément impossible sur un élément de composition", 2);
                return;
            }

            if (SalesOrderDetail.xFlagsContainsModifiers(salesOrderDetail.xFlags))
            {
                DialogService.ShowToastAsync("Supplément impossible sur un article avec options", 2);
                return;
            }

            SalesOrderDetail rootSalesOrderDetail = ASSalesOrderDetailManager.GetRootSalesOrderDetail(Data.SalesOrder, salesOrderDetail);
            ProductPage extraProductPage = ASProductPageManager.GetExtraProductPage(product);
            if (extraProductPage == null)
            {
                DialogService.ShowToastAsync("Il n'existe de page supplément pour cet article", 1);
                FinishSalesOrderDetailAction(salesOrderDetail);
                return;
            }

            await NavigationService.ShowDialogAsync<SalesOrderSideDishDialogViewModel>(new SalesOrderSideDishDialogConfig
            {
                SalesOrder = Data.SalesOrder,

                ParentSalesOrderDetail = salesOrderDetail,
                RootSalesOrderDetail = rootSalesOrderDetail,
                ProductPage = extraProductPage
            }, async (bool? dialogResult, SalesOrderSideDishDialogViewModel vm) =>
            {
                await NavigationService.CloseDialogAsync();

                FinishSalesOrderDetailAction(salesOrderDetail);
            });
        }

        /// <summary>
        /// A detail with modifiers goes to the modifier editor as an existing detail, so cancelling
        /// there does not delete it. A missing composition page or rule finishes the detail as is.
        /// Otherwise the composition dialog opens and the detail is finished after it closes.
        /// </summary>
        private async void EditComposition(SalesOrderDetail salesOrderDetail, Product product)
        {
            if (SalesOrderDetail.xFlagsContainsModifiers(salesOrderDetail.xFlags))
            {
                EditProductModifier(salesOrderDetail, false);
                return;
            }

            SalesOrderDetail rootSalesOrderDetail = ASSalesOrderDetailManager.GetRootSalesOrderDetail(Data.SalesOrder, salesOrderDetail);
            ProductPage compoProductPage = ASProductPageManager.GetCompoProductPage(product);
            if (compoProductPage == null)
            {
                DialogService.ShowToastAsync("Il n'existe de composition pour cet article", 1);
                FinishSalesOrderDetailAction(salesOrderDetail);
                return;
            }

            ProductSetPage compoProductSetPage = ASProductPageManager.GetCompoProductSetPage(product);
            if (compoProductSetPage == null)
            {
                DialogService.ShowToastAsync("Il n'existe de règle de composition pour cet article", 1);
                FinishSalesOrderDetailAction(salesOrderDetail);
                return;
            }

            await NavigationService.ShowDialogAsync<SalesOrderCompoViewModel>(new SalesOrderCompoDialogConfig
            {
                SalesOrder = Data.SalesOrder,
                ParentSalesOrderDetail = salesOrderDetail,
                RootSalesOrderDetail = rootSalesOrderDetail,
                ProductPage = compoProductPage,
                ProductSetPage = compoProductSetPage
            }, async (bool? dialogResult, SalesOrderCompoViewModel vm) =>
            {
                await NavigationService.CloseDialogAsync();

                FinishSalesOrderDetailAction(salesOrderDetail);
            });
        }

        /// <summary>
        /// Opens the side dish editor for the line behind the row, only for unsent rows whose line
        /// has no modifiers. IsBusy is cleared when the handler returns, which is before the async
        /// editor finishes.
        /// </summary>
        public ICommand EditSideDishSalesOrderDetailCommand
        {
            get
            {
                return new Command<SalesOrderItem>((SalesOrderItem item) =>
                {
                    if (item != null)
                    {
                        try
                        {
                            SalesOrderDetail sod = GetLastSalesOrderDetailFromSelectedItem(item);
                            if (sod == null) return;
                            if (SalesOrderDetail.xFlagsContainsModifiers(sod.xFlags))
                            {
                                DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                            }
                            else if (item.Status == ESalesStatus.NotSentYet)
                            {
                                this.EditSideDish(sod, ASProductManager.GetProductById(sod.ProductId));
                            }
                            else
                            {
                                DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                            }
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    }
                }
                );
            }
        }

        /// <summary>
        /// Edits the adjectives of the line behind the row. Lines with modifiers go to the modifier
        /// editor instead. The adjective dialog runs in free mode with the product's categories,
        /// and rows are rebuilt only when it returns true.
        /// </summary>
        public ICommand EditAdjectivesCommand
        {
            get
            {
                return new Command<SalesOrderItem>(async (SalesOrderItem item) =>
                {
                    if (item != null)
                    {
                        SalesOrderDetail sod = GetLastSalesOrderDetailFromSelectedItem(item);
                        if (sod == null) return;
                        if (SalesOrderDetail.xFlagsContainsModifiers(sod.xFlags))
                        {
                            EditProductModifier(sod, false);
                        }
                        else
                        {
                            await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(new SalesOrderAdjectiveDialogConfig
                            {
                                SalesOrder = Data.SalesOrder,
                                IsFreeMode = true,
                                SalesOrderDetails = new List<SalesOrderDetail>(new SalesOrderDetail[] { sod }),
                                AdjectiveCategories = ASAdjectiveManager.GetProductAdjectiveCategories(ASProductManager.GetProductById(sod.ProductId), true, true)
                            }, async (bool? dialogResult, SalesOrderAdjectiveDialogViewModel vm) =>
                            {
                                await NavigationService.CloseDialogAsync();

                                if (dialogResult == true)
                                {
                                    RefreshSalesOrderItems();
                                }
                            });
                        }
                    }
                }
                );
            }
        }

        public ICommand ToggleMaxVisibilityCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsMaxVisibility = !IsMaxVisibility;
                });
            }
        }

        public bool IsMaxVisibility
        {
            get { return _IsMaxVisibility; }
            set
            {
                SetProperty(ref _IsMaxVisibility, value);
            }
        }

        public bool IsNumPanVisible
        {
            get { return _IsNumPanVisible; }
            set
            {
                SetProperty(ref _IsNumPanVisible, value);
            }
        }

        /// <summary>
        /// Opens a number dialog filled with the set's quantity. On OK the set that is selected
        /// when the dialog returns gets the new quantity through ChangeQtySet.
        /// </summary>
        public ICommand SetQtyCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (SelectedSetSalesOrderDetail == null) return;
                    await NavigationService.ShowNumberDialogAsync("CHANGEMENT DE QUANTITE",
                        "Entrer la nouvelle quantité pour " + SelectedSetSalesOrderDetail.Name,
                        SelectedSetSalesOrderDetail.Qty,
                        (bool? dialogResult, int newQty) =>
                        {
                            NavigationService.CloseDialogAsync();

                            if (dialogResult == true)
                            {
                                ChangeQtySet(SelectedSetSalesOrderDetail, newQty);
                            }
                        });
                });
            }
        }

        /// <summary>
        /// Changes a set line's quantity. Lowering the quantity of a set with a status above zero
        /// is refused. Setting 0 on a set with filled choices asks for confirmation first, while 0
        /// on an empty set goes through without asking.
        /// </summary>
        protected async void ChangeQtySet(SalesOrderDetail setSalesOrderDetail, double qty)
        {
            if ((int)setSalesOrderDetail.Status > 0 && qty < setSalesOrderDetail.Qty)
            {
                await DialogService.ShowNotificationAsync("Impossible de réaliser cette action sur la télécommande");
                return;
            }

            if (qty == 0 && setSalesOrderDetail.SetDetailCount > 0)
            {
                bool dialogResult = await DialogService.ShowConfirmAsync(string.Format("Supprimer {0} {1}?", setSalesOrderDetail.Qty, setSalesOrderDetail.Name),
                                                 "Confirmation", "Oui", "Non");
                if (dialogResult)
                {
                    int currentIndex = AllSetSalesOrderDetails.IndexOf(setSalesOrderDetail);

                    ChangeQtySalesOrderDetailResult result = await ASSalesOrderDetailManager.ChangeQtySalesOrderDetailAsync(
                            Data.SalesOrder,
                            setSalesOrderDetail,
                            qty,
                            false
                            );
                    // A null root means the set is gone. The neighbour at the same index is
                    // selected, or the previous one if the removed set was last. Example: removing
                    // index 2 of 3 selects index 1, and removing index 0 selects the former second
                    // set. The list is then rebuilt, and the selection is matched again by id.
                    if (result.RootSalesOrderDetail == null)
                    {
                        if (currentIndex >= AllSetSalesOrderDetails.Count - 1)
                            currentIndex--;
                        if (currentIndex >= 0)
                        {
                            AllSetSalesOrderDetails.Remove(setSalesOrderDetail);
                            _SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[currentIndex];
                        }
                        else
                            _SelectedSetSalesOrderDetail = null;

                        await RefreshAllSetSalesOrderDetails();
                        RefreshSalesOrderItems();
                    }
                    else
                    {
                        // The set still exists, so the usual finish step runs and may close the
                        // dialog.
                        FinishSalesOrderDetailAction(setSalesOrderDetail);
                    }
                }
            }
            else
            {
                // Same handling as the confirmed path, except that when the only set is removed
                // the selection field is left as it was.
                int currentIndex = AllSetSalesOrderDetails.IndexOf(setSalesOrderDetail);

                ChangeQtySalesOrderDetailResult result = await ASSalesOrderDetailManager.ChangeQtySalesOrderDetailAsync(
                        Data.SalesOrder,
                        setSalesOrderDetail,
                        qty,
                        false
                        );

                if (result.RootSalesOrderDetail == null)
                {
                    if (currentIndex >= AllSetSalesOrderDetails.Count - 1)
                        currentIndex--;
                    if (currentIndex >= 0)
                    {
                        AllSetSalesOrderDetails.Remove(setSalesOrderDetail);
                        _SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[currentIndex];
                    }

                    await RefreshAllSetSalesOrderDetails();
                    RefreshSalesOrderItems();
                }
                else
                {
                    FinishSalesOrderDetailAction(setSalesOrderDetail);
                }
            }
        }

        /// <summary>
        /// Removes the whole thing a row stands for, and only for unsent rows or rows without a
        /// status. A line goes to quantity 0, a level row is removed, an adjective is taken off the
        /// line above it, and an offer row gets a direct discount of 0. After each change the
        /// selection returns to the nearest row at the old position.
        /// </summary>
        public Xamarin.Forms.Command<SalesOrderItem> DeleteSalesOrderDetailCommand
        {
            get
            {
                return _DeleteSalesOrderDetailCommand ?? (_DeleteSalesOrderDetailCommand = new Command<SalesOrderItem>(
                        async (SalesOrderItem item) =>
                        {
                            if (item == null) return;

                            if (SalesOrderItems != null && SalesOrderItems.Count > 0)
                            {
                                if (item.Status == null || item.Status == ESalesStatus.NotSentYet)
                                {
                                    if (item.IsSalesOrderLine)
                                    {
                                        SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                                        CheckRemoveSalesOrderDetail(salesOrderDetail, false);
                                    }
                                    else if (item.IsSalesOrderDetailLevel)
                                    {
                                        int lastKnownIndex = SalesOrderItems.IndexOf(item);
                                        // Removing a level changes the order, so the product items
                                        // and the rows are both reloaded.
                                        Data.SalesOrder = ASSalesOrderDetailManager.RemoveLevel(Data.SalesOrder, item.SalesOrderDetailLevel.Level);
                                        RefreshProductItems();
                                        RefreshSalesOrderItems();
                                        TrySelectSalesOrderItem(lastKnownIndex);
                                    }
                                    else if (item.IsSalesOrderDetailAdjective)
                                    {
                                        int lastKnownIndex = SalesOrderItems.IndexOf(item);
                                        SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                                        if (salesOrderDetail != null)
                                        {
                                            SalesOrderDetail parentSalesOrderDetail = null;
                                            // The line's parent, when it has one, is looked up by
                                            // id in the current order and passed on with the
                                            // adjective.
                                            if (salesOrderDetail.ParentSalesOrderDetailId != null)
                                                parentSalesOrderDetail = ASSalesOrderDetailManager.FindSalesOrderDetail(Data.SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
                                            SalesOrderDetailResult result = ASSalesOrderDetailManager.RemoveAdjective(Data.SalesOrder, salesOrderDetail, item.SalesOrderDetailAdjective, parentSalesOrderDetail);
                                            Data.SalesOrder = result.SalesOrder;
                                            RefreshSalesOrderItems();
                                            TrySelectSalesOrderItem(lastKnownIndex);
                                        }
                                    }
                                    else if (item.IsSalesOrderDetailSpecialOffer)
                                    {
                                        int lastKnownIndex = SalesOrderItems.IndexOf(item);
                                        SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                                        if (salesOrderDetail != null)
                                        {
                                            // Setting a direct discount of 0 is how the offer row
                                            // is cleared. The returned order replaces
                                            // Data.SalesOrder before the rows are rebuilt.
                                            SalesOrderDetailResult result = ASSalesOrderDetailManager.SetSalesOrderDetailDiscount(0, ESpecialOfferType.Direct, salesOrderDetail, Data.SalesOrder);
                                            Data.SalesOrder = result.SalesOrder;
                                            RefreshSalesOrderItems();
                                            TrySelectSalesOrderItem(lastKnownIndex);
                                        }
                                    }
                                }
                                else
                                {
                                    // Rows already sent are refused with a notification.
                                    await DialogService.ShowNotificationAsync("Impossible de réaliser cette action sur la télécommande");
                                }
                            }
                        }, (SalesOrderItem item) =>
                        {
                            return true;
                        }));
            }
        }

        /// <summary>
        /// Takes one unit off a line or detail item through CheckRemoveSalesOrderDetail. The
        /// sent-status check here applies only to level, adjective and offer rows, which are
        /// handled as in the delete command but report refusal with a toast. Level removal here
        /// rebuilds the rows only.
        /// </summary>
        public Xamarin.Forms.Command<SalesOrderItem> RemoveSalesOrderDetailCommand
        {
            get
            {
                return _RemoveSalesOrderDetailCommand ?? (_RemoveSalesOrderDetailCommand = new Command<SalesOrderItem>(
                    (SalesOrderItem item) =>
                    {
                        if (item == null) return;

                        if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                        {
                            int lastKnownIndex = SalesOrderItems.IndexOf(item);
                            if (item.IsSalesOrderLine || item.IsSalesOrderDetailItem)
                            {
                                SalesOrderDetail salesOrderDetail = null;
                                if (item.IsSalesOrderDetailItem)
                                    salesOrderDetail = item.SalesOrderDetailItem.OriginalSalesOrderDetail;
                                else
                                    salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                                CheckRemoveSalesOrderDetail(salesOrderDetail, true);
                            }
                            else if (item.IsSalesOrderDetailLevel)
                            {
                                if (item.Status == null || item.Status == ESalesStatus.NotSentYet)
                                {
                                    Data.SalesOrder = ASSalesOrderDetailManager.RemoveLevel(Data.SalesOrder, item.SalesOrderDetailLevel.Level);
                                    RefreshSalesOrderItems();
                                    TrySelectSalesOrderItem(lastKnownIndex);
                                }
                                else
                                {
                                    DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                                }
                            }
                            else if (item.IsSalesOrderDetailAdjective)
                            {
                                if (item.Status == null || item.Status == ESalesStatus.NotSentYet)
                                {
                                    SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                                    if (salesOrderDetail != null)
                                    {
                                        SalesOrderDetail parentSalesOrderDetail = null;
                                        if (salesOrderDetail.ParentSalesOrderDetailId != null)
                                            parentSalesOrderDetail = ASSalesOrderDetailManager.FindSalesOrderDetail(Data.SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
                                        SalesOrderDetailResult result = ASSalesOrderDetailManager.RemoveAdjective(Data.SalesOrder, salesOrderDetail, item.SalesOrderDetailAdjective, parentSalesOrderDetail);
                                        Data.SalesOrder = result.SalesOrder;
                                        RefreshSalesOrderItems();
                                        TrySelectSalesOrderItem(lastKnownIndex);
                                    }
                                }
                                else
                                {
                                    DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                                }
                            }
                            else if (item.IsSalesOrderDetailSpecialOffer)
                            {
                                if (item.Status == null || item.Status == ESalesStatus.NotSentYet)
                                {
                                    SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                                    if (salesOrderDetail != null)
                                    {
                                        SalesOrderDetailResult result = ASSalesOrderDetailManager.SetSalesOrderDetailDiscount(0, ESpecialOfferType.Direct, salesOrderDetail, Data.SalesOrder);
                                        Data.SalesOrder = result.SalesOrder;
                                        RefreshSalesOrderItems();
                                        TrySelectSalesOrderItem(lastKnownIndex);
                                    }
                                }
                                else
                                {
                                    DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                                }
                            }
                        }
                    }, (SalesOrderItem item) =>
                         {
                             return true;
                         }));
            }
        }

        /// <summary>
        /// Package elements cannot be removed alone. Anything else goes on to
        /// RemoveSalesOrderDetail.
        /// </summary>
        protected async void CheckRemoveSalesOrderDetail(SalesOrderDetail salesOrderDetail, bool oneOnly)
        {
            if (salesOrderDetail.HasPackageElementDetailFlag)
            {
                await DialogService.ShowNotificationAsync("Cet article ne peut être supprimé seul");
                return;
            }

            RemoveSalesOrderDetail(salesOrderDetail, oneOnly);
        }

        /// <summary>
        /// With oneOnly, the quantity drops by one and is floored at 0. Example: 1 gives 0, and 0.5
        /// gives 0 rather than -0.5. Without it, the quantity goes straight to 0.
        /// </summary>
        protected void RemoveSalesOrderDetail(SalesOrderDetail salesOrderDetail, bool oneOnly)
        {
            if (oneOnly)
            {
                double qty = salesOrderDetail.Qty;
                qty--;
                if (qty < 0) qty = 0d;
                ChangeQtySalesOrderDetail(salesOrderDetail, qty);
            }
            else
            {
                ChangeQtySalesOrderDetail(salesOrderDetail, 0d);
            }
        }

        /// <summary>
        /// The local setting wins unless it is NotSpecified. In that case the server option
        /// decides: NotSpecified or AutoSetSelection give AutoSetSelection, and any other server
        /// value gives SalesOrderDetailSelection.
        /// </summary>
        internal static ESetMode GetSetMode()
        {
            ESetMode setMode = (ESetMode)ViewModelLocator.Resolve<Services.Settings.ISettingsService>().SetMode;
            if (setMode == ESetMode.NotSpecified)
            {
                ESetMode setModeFromServer = (ESetMode)ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.SetMode;
                if (setModeFromServer == ESetMode.NotSpecified
                        || setModeFromServer == ESetMode.AutoSetSelection)
                {
                    setMode = ESetMode.AutoSetSelection;
                }
                else
                {
                    setMode = ESetMode.SalesOrderDetailSelection;
                }
            }
            return setMode;
        }

        /// <summary>
        /// Runs the quantity workflow. If a set line's change produced a new root detail, that root
        /// becomes the selected set and the list, rows, panel and buttons are rebuilt. Otherwise
        /// rows and buttons are refreshed and TryOkClose may close the dialog. A null result
        /// changes nothing.
        /// </summary>
        protected virtual void ChangeQtySalesOrderDetail(SalesOrderDetail salesOrderDetail, double qty)
        {
            var vm = new _ChangeQtySalesOrderDetailViewModel(Data.SalesOrder, salesOrderDetail, qty);
            vm.RunWorkFlow(async (bool runResult, ChangeQtySalesOrderDetailResult result) =>
            {
                if (result != null)
                {
                    bool offer = (salesOrderDetail.HasSPSetFlag || salesOrderDetail.HasSetFlag) && result.AddedRootSalesOrderDetail != null;
                    if (offer)
                    {
                        _SelectedSetSalesOrderDetail = result.AddedRootSalesOrderDetail;

                        await RefreshAllSetSalesOrderDetails();
                        RefreshSalesOrderItems();
                        RefreshRightPanel();
                        RefreshProductItems();
                    }
                    else
                    {
                        RefreshSalesOrderItems();
                        RefreshProductItems();
                        TryOkClose();
                    }
                }
            });
        }

        /// <summary>
        /// Closes when the current set is complete and IsAllcompleted passes. Unlike TryOkClose, it
        /// does not look at the order's AreSetCompleted flag. Otherwise it moves to the set
        /// reported as short, or shows the validation text when the current set is incomplete.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                return new Command(() =>
                {
                    int? optionalLevel = null;
                    if (CheckIfCompleted(out optionalLevel))
                    {
                        SalesOrderDetail incompleteSet = null;
                        if (IsAllcompleted(out incompleteSet))
                            FinalStep(true);
                        else
                        {
                            SelectedSetSalesOrderDetail = incompleteSet;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ValidationMessage))
                            DialogService.ShowToastAsync(ValidationMessage, 2);
                    }
                });
            }
        }

        /// <summary>
        /// Adds one unit to an unsent line or detail item through the quantity workflow. Other row
        /// kinds are ignored, and sent rows are refused with a notification.
        /// </summary>
        public Xamarin.Forms.Command<SalesOrderItem> AddSalesOrderDetailCommand
        {
            get
            {
                return _AddSalesOrderDetailCommand ?? (_AddSalesOrderDetailCommand = new Command<SalesOrderItem>(
                        async (SalesOrderItem item) =>
                        {
                            if (item == null) return;

                            if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                            {
                                if (item.Status == null || item.Status == ESalesStatus.NotSentYet)
                                {
                                    int lastKnownIndex = SalesOrderItems.IndexOf(item);
                                    if (item.IsSalesOrderLine || item.IsSalesOrderDetailItem)
                                    {
                                        SalesOrderDetail salesOrderDetail;
                                        if (item.IsSalesOrderDetailItem) salesOrderDetail = item.SalesOrderDetailItem.OriginalSalesOrderDetail;
                                        else salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;

                                        ChangeQtySalesOrderDetail(salesOrderDetail, salesOrderDetail.Qty + 1d);
                                    }
                                }
                                else
                                {
                                    await DialogService.ShowNotificationAsync("Impossible de réaliser cette action sur la télécommande");
                                }
                            }
                        }, (SalesOrderItem item) =>
                        {
                            return true;
                        }));
            }
        }

        /// <summary>
        /// Holds the first problem found by the last completion check, or the success text when the
        /// set passed.
        /// </summary>
        public string ValidationMessage{ get; set; }

        /// <summary>
        /// Runs the check for the selected set and moves to the page it found incomplete, whatever
        /// the result. optionalLevel returns the last optional page found short, or null.
        /// </summary>
        private bool CheckIfCompleted(out int? optionalLevel)
        {
            bool ret = false;
            ProductPage incompleteProductPage = null;
            ValidationMessage = null;

            ret = InternalCheckIfCompleted(SelectedSetSalesOrderDetail, out incompleteProductPage, out optionalLevel);
            if (ret)
            {
                ValidationMessage = string.Format("{0}", "VALIDATION POSSIBLE");
                GoToIncompleteLevel(incompleteProductPage, optionalLevel);
                return true;
            }
            else
            {
                GoToIncompleteLevel(incompleteProductPage, optionalLevel);
                return false;
            }
        }

        /// <summary>
        /// Switches to the page when one was found. A null page keeps the current page.
        /// </summary>
        private void GoToIncompleteLevel(ProductPage incompleteProductPage, int? optionalLevel)
        {
            if (incompleteProductPage != null)
                CurrentProductPage = incompleteProductPage;
        }

        /// <summary>
        /// Compares each page's filled quantity with the set quantity, stores the set's choice
        /// counts and the order's set counters, and returns false only for a surplus or a shortfall
        /// on a non-optional page. Example: set quantity 2, page 1 filled 2 counts as complete,
        /// page 2 filled 3 fails with a surplus, and an optional page 3 filled 0 is short but
        /// allowed.
        /// </summary>
        private bool InternalCheckIfCompleted(SalesOrderDetail setSalesOrderDetail, out ProductPage incompleteProductPage, out int? optionalLevel)
        {
            bool ret = true;

            incompleteProductPage = null;
            optionalLevel = null;
            ValidationMessage = null;

            // With no set there is nothing to check, and no counts are written.
            if (setSalesOrderDetail == null) return true;

            double qty = setSalesOrderDetail.Qty;
            int maxCompletedLevelInSet = 0;
            int incompleteLevelInSet = 0;
            List<int> incompleteLevels = new List<int>();
            List<ProductPage> incompleteProductPages = new List<ProductPage>();

            // ProductPages must already be loaded for this same set, since page i maps to
            // level-in-set i.
            int nbChoicesInSet = ProductPages.Count;

            for (int pageIndex = 1; pageIndex <= nbChoicesInSet; pageIndex++)
            {
                // Only children that are not cancelled, carry the set-element flag and sit on this
                // page's level-in-set are counted. A set with no children gives 0.
                double pageQty = setSalesOrderDetail.SalesOrderDetails == null ? 0 : setSalesOrderDetail.SalesOrderDetails.Where(sod => sod.LevelInSet == pageIndex && !sod.IsCancelled && sod.HasSetElementDetailFlag).Sum(sod => sod.Qty);
                ProductPage pp = ProductPages[pageIndex - 1];

                // A page with no product items expects no quantity. Any positive sum is a surplus,
                // and a negative sum is reported as missing its absolute value.
                if (ASProductItemManager.GetProductItems(pp.ProductPageId).Count == 0)
                {
                    if (pageQty != 0)
                    {
                        incompleteLevelInSet = pageIndex;
                        incompleteLevels.Add(pageIndex);
                        if (pageQty > 0)
                        {
                            if (ValidationMessage == null)
                                ValidationMessage = string.Format("IL Y A TROP DE {0}", pp.Name);
                            ret = false;
                        }
                        else
                        {
                            if (ValidationMessage == null)
                                ValidationMessage = string.Format("IL MANQUE {0} {1}", (-pageQty), pp.Name);
                            if (pp.IsOptionalChoice)
                            {
                                HasOptionalChoice = true;
                                optionalLevel = pageIndex;
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                    }
                }
                else if (pageQty == qty)
                {
                    maxCompletedLevelInSet = Math.Max(maxCompletedLevelInSet, pageIndex);
                }
                else
                {
                    incompleteLevelInSet = pageIndex;
                    incompleteLevels.Add(pageIndex);
                    if (pageQty > qty)
                    {
                        ret = false;
                        if (ValidationMessage == null)
                            ValidationMessage = string.Format("IL Y A TROP DE {0}", pp.Name);
                    }
                    else
                    {
                        if (ValidationMessage == null)
                            ValidationMessage = string.Format("IL MANQUE {0} {1}", (qty - pageQty), pp.Name);
                        if (pp.IsOptionalChoice)
                        {
                            HasOptionalChoice = true;
                            optionalLevel = pageIndex;
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                }
            }

            // With several incomplete pages, the first one at or after the highest complete page
            // is shown, otherwise the lowest. Example: incomplete {1,3} with page 2 complete gives
            // 3. Incomplete {1,2} with page 3 complete finds nothing, gives 0 and falls back to 1.
            if (incompleteLevels.Count > 1)
            {
                if (maxCompletedLevelInSet > 0)
                    incompleteLevelInSet = incompleteLevels.Where(it => it >= maxCompletedLevelInSet).FirstOrDefault();
                else
                    incompleteLevelInSet = incompleteLevels.Min();
                if (incompleteLevelInSet == 0) incompleteLevelInSet = incompleteLevels.Min();
            }

            if (incompleteLevelInSet > 0 && incompleteLevelInSet <= ProductPages.Count)
                incompleteProductPage = ProductPages[incompleteLevelInSet - 1];

            // Optional pages that are short also count as incomplete here. Example: 4 pages with 1
            // short gives a detail count of 3.
            setSalesOrderDetail.NbOfChoiceInSet = nbChoicesInSet;

            setSalesOrderDetail.SetDetailCount = nbChoicesInSet - incompleteLevels.Count;

            setSalesOrderDetail.xModifiedDate = SystemConfig.ServerDateTimeNow;
            // Order-wide counters are recomputed from every set's completion flag, not only the
            // set just checked.
            Data.SalesOrder.SetCount = AllSetSalesOrderDetails.Count;

            int nbCompleted = 0;
            foreach (var es in AllSetSalesOrderDetails)
            {
                if (es.IsSetCompleted)
                    nbCompleted++;
            }
            Data.SalesOrder.SetCompletedCount = nbCompleted;

            ASSalesOrderDetailManager.UpdateSalesOrderDetailCompletionStatus(Data.SalesOrder);

            if (ret)
            {
                ValidationMessage = string.Format("{0}", "VALIDATION POSSIBLE");
            }

            // Rechecked after each completion check, since new elements can turn direct level off.
            RecomputeSetToDirectLevelEnabled();

            return ret;
        }

        /// <summary>
        /// Set to true when an optional page is short. Only ever assigned true in this class.
        /// </summary>
        public bool HasOptionalChoice { get; set; }

        /// <summary>
        /// Moves an order line to the next level and rebuilds the rows. Other row kinds are
        /// ignored. The reverse scan has no break, so the last assignment selects the topmost row
        /// for that line.
        /// </summary>
        public Xamarin.Forms.Command<SalesOrderItem> MoveToNextLevelCommand
        {
            get
            {
                return _MoveToNextLevelCommand ?? (_MoveToNextLevelCommand = new Command<SalesOrderItem>((SalesOrderItem item) =>
                {
                    if (item == null) return;
                    if (item.IsSalesOrderLine)
                    {
                        SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                        ASSalesOrderDetailManager.MoveToNextLevel(Data.SalesOrder, salesOrderDetail);

                        RefreshSalesOrderItems();

                        for (int i = SalesOrderItems.Count - 1; i >= 0; i--)
                        {
                            if (SalesOrderItems[i].IsSalesOrderLine && SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId)
                            {
                                SelectedSalesOrderItem = SalesOrderItems[i];
                            }
                        }
                    }
                }, (SalesOrderItem item) =>
                {
                    return true;
                }));
            }
        }

        /// <summary>
        /// Moves an order line one level up. Lines at level 0 stay put, and a line whose send
        /// status is Requested cannot go from level 1 to direct level 0. The moved line is
        /// reselected as in the next-level command.
        /// </summary>
        public Xamarin.Forms.Command<SalesOrderItem> MoveToPreviousLevelCommand
        {
            get
            {
                return _MoveToPreviousLevelCommand ?? (_MoveToPreviousLevelCommand = new Command<SalesOrderItem>(
                        async (SalesOrderItem item) =>
                        {
                            if (item == null) return;

                            if (item.IsSalesOrderLine)
                            {
                                SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                                if (salesOrderDetail.Level == 0)
                                    return;

                                if (salesOrderDetail.SendStatus == (int)ESendStatus.Requested && salesOrderDetail.Level == 1)
                                {
                                    await DialogService.ShowNotificationAsync("Un article envoyé ne peut pas remonter au niveau direct");
                                    return;
                                }

                                ASSalesOrderDetailManager.MoveToPreviousLevel(Data.SalesOrder, salesOrderDetail);

                                RefreshSalesOrderItems();

                                for (int i = SalesOrderItems.Count - 1; i >= 0; i--)
                                {
                                    if (SalesOrderItems[i].IsSalesOrderLine && SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId)
                                    {
                                        SelectedSalesOrderItem = SalesOrderItems[i];
                                    }
                                }
                            }
                        }, (SalesOrderItem item) =>
                        {
                            return true;
                        }));
            }
        }

        /// <summary>
        /// Opens the product list limited to active set products at the current price type. On OK
        /// it adds the chosen set priced for that type and forces it to become the selected set.
        /// The dialog is not awaited, so the status update below runs before the choice is made.
        /// </summary>
        public ICommand NewCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigationService.ShowDialogAsync<ProductListDialogViewModel>(new ProductListDialogConfig
                    {
                        Title = "Choisir une formule",
                        PriceType = CurrentPriceType,
                        IsSetRequired = true,
                        IsActive = true
                    },
                    (bool? dialogResult, ProductListDialogViewModel vm) =>
                    {
                        NavigationService.CloseDialogAsync(false);

                        if (dialogResult == true && vm.SelectedProductLine != null)
                        {
                            Product prod = ASProductManager.GetProductById(vm.SelectedProductLine.ProductId);
                            AddSetProduct(prod.ProductId, CurrentPriceType, prod.GetUnitPrice(CurrentPriceType), true);
                        }
                    });

                    ASSalesOrderDetailManager.UpdateSalesOrderDetailCompletionStatus(Data.SalesOrder);
                });
            }
        }

        /// <summary>
        /// With no set selected, it only raises the change again. Otherwise it lowers the quantity
        /// by one, floored at 0, through ChangeQtySet, so reaching 0 can ask for confirmation.
        /// </summary>
        public ICommand MinusOneSetCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (SelectedSetSalesOrderDetail == null)
                    {
                        OnPropertyChanged("SelectedSetSalesOrderDetail");
                    }
                    else
                    {
                        double qty = SelectedSetSalesOrderDetail.Qty - 1d;
                        if (qty < 0d) qty = 0d;
                        ChangeQtySet(SelectedSetSalesOrderDetail, qty);
                    }
                });
            }
        }

        /// <summary>
        /// Goes through the generic quantity workflow, so it skips ChangeQtySet's status check. A
        /// new root set it creates becomes the selection.
        /// </summary>
        public ICommand PlusOneSetCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (SelectedSetSalesOrderDetail == null) return;
                    ChangeQtySalesOrderDetail(SelectedSetSalesOrderDetail, SelectedSetSalesOrderDetail.Qty + 1);

                });
            }
        }

        /// <summary>
        /// Adds a set product at direct level 0 through the add workflow. It is ignored while
        /// commands are disabled. A cancelled or failed workflow turns commands back on, and a
        /// successful one hands off to InternalAddProductAsync.
        /// </summary>
        public virtual async void AddSetProduct(Guid productId, int priceType, decimal unitPrice, bool forceSelectNewSalesOrderDetail, double qty = 1d)
        {
            try
            {
                if (IsCommandEnabled)
                {
                    Product product = ASProductManager.GetProductById(productId);
                    if (product == null)
                    {
                        await DialogService.ShowAlertAsync("Veuillez recharger la programmation", "Produit inexistant", "Fermer");
                        return;
                    }

                    int level = 0;
                    IsCommandEnabled = false;
                    var vm = new _SalesOrderDetailAddViewModel(
                                        Data.SalesOrder,
                                        product,
                                        productConfigurationId: null,
                                        qty: qty,
                                        priceType: priceType,
                                        unitPrice: unitPrice,
                                        salesOrderDetailLevel: level,
                                        null
                                        );
                    vm.RunWorkFlow(async (bool result, AddingSalesOrderDetailInfo addingSalesOrderDetailInfo) =>
                    {
                        if (addingSalesOrderDetailInfo == null)
                        {
                            IsCommandEnabled = true;
                            return;
                        }

                        if (!result)
                        {
                            if (addingSalesOrderDetailInfo.IsInError && !string.IsNullOrEmpty(addingSalesOrderDetailInfo.ErrorMessage))
                            {
                                await DialogService.ShowNotificationAsync(addingSalesOrderDetailInfo.ErrorMessage);
                            }
                            IsCommandEnabled = true;
                            return;
                        }

                        await InternalAddProductAsync(addingSalesOrderDetailInfo, level, forceSelectNewSalesOrderDetail);
                    });
                }
            }
            catch (Exception ex)
            {
                await DialogService.ShowAlertAsync(ex.Message, "Erreur", "OK");
            }
        }

        /// <summary>
        /// Adds the product to the order at the given level, then lets FinishAddProduct update the
        /// selection and views.
        /// </summary>
        private async Task InternalAddProductAsync(AddingSalesOrderDetailInfo addingSalesOrderDetailInfo, int level, bool forceSelectNewSalesOrderDetail)
        {
            Product product = addingSalesOrderDetailInfo.Product;
            SalesOrderDetailResult sodResult = await ASSalesOrderDetailManager.GetTaskAddProductToSalesOrderAsync(Data.SalesOrder, level, addingSalesOrderDetailInfo);
            FinishAddProduct(sodResult, forceSelectNewSalesOrderDetail);
        }
        /// <summary>
        /// Commands come back on first, even when the add failed. The returned order replaces
        /// Data.SalesOrder.
        /// </summary>
        private async void FinishAddProduct(SalesOrderDetailResult result, bool forceSelectNewSalesOrderDetail)
        {
            IsCommandEnabled = true;
            if (result == null)
            {
                await DialogService.ShowNotificationAsync("L'ajout produit a échoué");
                return;
            }

            Data.SalesOrder = result.SalesOrder;

            // The new set takes over when nothing is selected, when the current set already has a
            // filled choice, or when forced. Example: a current set with 0 filled choices and no
            // forcing stays selected, so the user keeps filling it.
            if (_SelectedSetSalesOrderDetail == null || _SelectedSetSalesOrderDetail.SetDetailCount > 0 || forceSelectNewSalesOrderDetail)
            {
                _SelectedSetSalesOrderDetail = result.RootSalesOrderDetail;
            }

            await RefreshAllSetSalesOrderDetails();
            RefreshRightPanel();

            ASSalesOrderDetailManager.UpdateSalesOrderDetailCompletionStatus(Data.SalesOrder);
        }

        /// <summary>
        /// Sorted by OrderDate ascending, which fixes the order of the set list and of NextItem's
        /// scan.
        /// </summary>
        protected async Task<IEnumerable<SalesOrderDetail>> GetSalesOrderDetailsAsync()
        {
            return (await ASSalesOrderDetailManager.GetSalesOrderDetailsAsync(Data.SalesOrder)).OrderBy(sod => sod.OrderDate);
        }

        /// <summary>
        /// The list is rebuilt from the order, keeping sets that are not cancelled, in order date
        /// order. The old selection is matched by id because the instances are new. Callers await
        /// it, so what they refresh next sees the rebuilt list.
        /// </summary>
        private async Task RefreshAllSetSalesOrderDetails()
        {
            // Read through the property before the field is cleared, so the old selection's id can
            // be matched in the new instances.
            SalesOrderDetail saved = SelectedSetSalesOrderDetail;
            _SelectedSetSalesOrderDetail = null;
            SalesOrderDetail newSelectedItem = null;
            AllSetSalesOrderDetails = new ObservableCollection<SalesOrderDetail>();
            IEnumerable<SalesOrderDetail> salesOrderDetails = await GetSalesOrderDetailsAsync();
            foreach (var salesOrderDetail in salesOrderDetails)
            {
                // Only set lines that are not cancelled and have no cancelled-detail link are
                // kept.
                if (salesOrderDetail.IsSetSalesOrderDetailType && !salesOrderDetail.IsCancelled && salesOrderDetail.CancelledSalesOrderDetailId == null)
                {
                    AllSetSalesOrderDetails.Add(salesOrderDetail);
                    if (saved != null && salesOrderDetail.SalesOrderDetailId == saved.SalesOrderDetailId)
                        newSelectedItem = salesOrderDetail;
                }
            }
            // Going through the setter reloads pages and rows when the match differs from null.
            SelectedSetSalesOrderDetail = newSelectedItem;
        }

        /// <summary>
        /// Steps to the next set and wraps from the last to the first. Example: with three sets,
        /// index 2 goes to 0. Unlike NextItem it does not skip completed sets, and with no sets it
        /// closes the dialog.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (AllSetSalesOrderDetails == null || AllSetSalesOrderDetails.Count == 0)
                    {
                        FinalStep(true);
                    }
                    else
                    {
                        int lastKnownIndex = AllSetSalesOrderDetails.IndexOf(SelectedSetSalesOrderDetail);
                        int sodIndex = lastKnownIndex + 1;
                        if (sodIndex >= AllSetSalesOrderDetails.Count) sodIndex = 0;
                        if (AllSetSalesOrderDetails.Count > sodIndex)
                            SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[sodIndex];
                        OnPropertyChanged("SelectedSetSalesOrderDetail");
                        RefreshRightPanel();
                    }
                });
            }
        }

        /// <summary>
        /// Picks the first incomplete set at or after the current one, the current one included,
        /// else the first incomplete set in the list. Example: completion [done, open, done, open]
        /// with index 2 selected picks 3. With index 3 selected it stays at 3. With none open it
        /// closes when allowed, or reloads the current set.
        /// </summary>
        private void NextItem(bool enableQuit = true)
        {
            if (AllSetSalesOrderDetails == null || AllSetSalesOrderDetails.Count == 0)
            {
                if (enableQuit)
                {
                    FinalStep(true);
                }
                else
                {
                    return;
                }
            }

            int lastKnownIndex = AllSetSalesOrderDetails.IndexOf(SelectedSetSalesOrderDetail);
            int sodIndex = -1;
            int sodIndexFirst = -1;

            for (int i = 0; i < AllSetSalesOrderDetails.Count; i++)
            {
                SalesOrderDetail sod = AllSetSalesOrderDetails[i];
                if (!sod.IsSetCompleted && sodIndexFirst < 0)
                    sodIndexFirst = i;

                if (!sod.IsSetCompleted && i >= lastKnownIndex)
                {
                    sodIndex = i;
                    break;
                }
            }

            if (sodIndex >= 0)
            {
                SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[sodIndex];
                // When closing is not allowed, the panel is reloaded explicitly, so it loads even
                // if the setter sees no change.
                if (!enableQuit)
                {
                    OnPropertyChanged("SelectedSetSalesOrderDetail");
                    RefreshRightPanel();
                }
            }
            else if (sodIndexFirst >= 0)
            {
                SelectedSetSalesOrderDetail = AllSetSalesOrderDetails[sodIndexFirst];
                if (!enableQuit)
                {
                    OnPropertyChanged("SelectedSetSalesOrderDetail");
                    RefreshRightPanel();
                }
            }
            else
            {
                if (enableQuit)
                    FinalStep(true);
                else
                {
                    if(SelectedSetSalesOrderDetail != null)
                    {
                        OnPropertyChanged("SelectedSetSalesOrderDetail");
                        RefreshRightPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Ends the dialog without any completion check.
        /// </summary>
        public ICommand QuitCommand
        {
            get
            {
                return new Command(() =>
                {
                    FinalStep(true);
                });
            }
        }

        /// <summary>
        /// Reports a true result to the registered callback when there is one. Otherwise it closes
        /// the dialog with true.
        /// </summary>
        async void FinalStep(bool? dialogResult)
        {
            int algo3 = 3;
            if (ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.ComputeSpecialOfferSetAlgo == algo3
                && ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.ComputeSpecialOfferSet)
            {
                if (this.Callback != null) this.Callback(true, this);
                else await NavigationService.CloseDialogAsync(true);
            }
            else
            {
                if (this.Callback != null) this.Callback(true, this);
                else await NavigationService.CloseDialogAsync(true);
            }
        }

        /// <summary>
        /// Shows or hides the set picker.
        /// </summary>
        public ICommand SelectSetCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsSetListVisible = !IsSetListVisible;
                });
            }
        }

        /// <summary>
        /// Tapping the set already selected just hides the picker. Any other set goes through the
        /// setter, which hides the picker and loads that set.
        /// </summary>
        public ICommand ValidSetCommand
        {
            get
            {
                return new Command<SalesOrderDetail>((item) =>
                {
                    if (item == SelectedSetSalesOrderDetail) IsSetListVisible = false;
                    else SelectedSetSalesOrderDetail = item;
                });
            }
        }

        public bool IsSetListVisible
        {
            get { return _IsSetListVisible; }
            set { SetProperty(ref _IsSetListVisible, value); }
        }

        public ICommand GroupCommand
        {
            get
            {
                return new Command(() =>
                {
                });
            }
        }
    }
}
