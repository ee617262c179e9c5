/*
 * Drives a dialog that fills one set product on a sales order. InitializeAsync takes a
 * SalesOrderSPSetDialogConfig, builds one product page per set page of Data.Product, and lists the
 * child details of Data.ParentSalesOrderDetail as rows. Tapping a product runs an add-line
 * workflow that adds the result as a set element under the parent at the current page's level, and
 * it may then chain adjective, composition or side-dish dialogs. Row commands add, remove, delete
 * or move lines, levels, adjectives and discounts, and rebuild SalesOrderItems afterwards while
 * keeping the selection by position. After most changes TryOkClose checks each page's quantity
 * against the parent's and offers to validate. Value holds the typed quantity, and
 * IsCommandEnabled is false while an add is running.
 */
using Acr.UserDialogs;
using Brimera.ApplicationObjects;
using Brimera.Objects;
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

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Callback, NavigationService, DialogService, SettingsService, IsBusy, SetProperty and
    /// OnPropertyChanged come from the base; when Callback is set, validating calls it instead of
    /// closing the dialog through NavigationService.
    /// </summary>
    public class SalesOrderSPSetViewModel : DialogViewModelBase<SalesOrderSPSetViewModel>
    {

        /// <summary>
        /// Digits typed on the num pad. CharCommand keeps this to at most five characters, GetValue
        /// reads it as the quantity for the next product tap, and ClearValue empties it right
        /// after.
        /// </summary>
        private string _Value;
        /// <summary>
        /// False only while a product tap's add workflow is running.
        /// ProductItemHolderSelectedCommand sets it, and its workflow callback and OnAppearing
        /// reset it to true.
        /// </summary>
        private bool _IsCommandEnabled;
        private SalesOrderSPSetDialogConfig _Data;
        private ObservableCollection<ProductPage> _ProductPages;
        private ProductPage _CurrentProductPage;
        /// <summary>
        /// Backing value for CurrentPriceType. InitializeAsync writes the COMPO id straight to
        /// ProductPageHolder, so this field keeps its default until the property itself is
        /// assigned.
        /// </summary>
        private int _CurrentPriceType;
        private Models.ProductPageHolder _ProductPageHolder;
        private ObservableCollection<SalesOrderItem> _SalesOrderItems;
        private SalesOrderItem _SelectedSalesOrderItem;
        private List<Models.ProductItemHolder> _ProductItemHolders;
        private Models.ProductItemHolder _SelectedProductItemHolder;
        private bool _IsMaxVisibility;
        private bool _IsNumPanVisible;
        /// <summary>
        /// These five commands are created lazily and cached, so the view always binds to one
        /// instance each; the ICommand properties further down build a new Command on every get.
        /// </summary>
        private Command<SalesOrderItem> _DeleteSalesOrderDetailCommand;
        private Command<SalesOrderItem> _RemoveSalesOrderDetailCommand;
        private Command<SalesOrderItem> _AddSalesOrderDetailCommand;
        private Command<SalesOrderItem> _MoveToNextLevelCommand;
        private Command<SalesOrderItem> _MoveToPreviousLevelCommand;

        /// <summary>
        /// Maps each displayed ProductPage to the set page it was built from, and is filled only by
        /// LoadProductPages. The set page's Index is passed when adding a line, so
        /// CurrentProductPage must be one of the loaded pages whenever a product is tapped.
        /// </summary>
        private Dictionary<ProductPage, ProductSetPage> ProductPageToProductSetPage_Dic = new Dictionary<ProductPage, ProductSetPage>();

        /// <summary>
        /// Starts maximised and with commands enabled; OnAppearing sets IsCommandEnabled again each
        /// time the view shows.
        /// </summary>
        public SalesOrderSPSetViewModel()
        {
            _IsMaxVisibility = true;
            _IsCommandEnabled = true;
        }
    

        public ICommand ToggleShowNumPan
        {
            // Clears any half-typed quantity so it doesn't silently apply to the next product
            // after the pad is shown or hidden.
            get => new Command(() =>
            {
                Value = string.Empty;
                IsNumPanVisible = !IsNumPanVisible;
            });
        }

        public string Value
        {
            get 
            { 
                return _Value; 
            }
            set 
            { 
                SetProperty(ref _Value, value); 
            }
        }

        public ICommand CharCommand
        { 
            get =>  new Command<string>((string c) =>
                    {
                        // Appends one character. For example, with "12345" already typed, a sixth
                        // digit makes six characters, so Value is emptied instead of becoming
                        // "123456", and the next tap then uses the default quantity of 1.
                        Value = Value + c;
                        if (Value.Length > 5)
                            Value = string.Empty;
                    });
        }

        public ICommand ResetCharCommand
        {
            get =>  new Command(()=>
                    {
                        Value = string.Empty;
                    });
        }

        /// <summary>
        /// Called right after GetValue so the typed quantity applies to one tap only.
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
        /// True while a line is being added (commands disabled): the view leaves its selections as they are.
        /// </summary>
        public bool IsEditing => !IsCommandEnabled;

        /// <summary>
        /// A surcharger impérativement pour initialiser IsCommandEnabled à true
        /// </summary>
        public override void OnAppearing()
        {
            // Re-enables commands in case the view reappears after an add whose callback didn't
            // run.
            IsCommandEnabled = true;
        }

        public SalesOrderSPSetDialogConfig Data
        {
            get { return _Data; }
            set { SetProperty(ref _Data, value); }
        }

        /// <summary>
        /// Executée lorsque l'écran est ouvert en cas de NavigationService.ShowDialogAsync
        /// </summary>
        /// <param name="navigationData"></param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            // Only a SalesOrderSPSetDialogConfig loads data. Any other argument leaves Data, the
            // pages and the rows null, and only the num pad setting is applied.
            if (navigationData != null && navigationData is SalesOrderSPSetDialogConfig)
            {
                Data = navigationData as SalesOrderSPSetDialogConfig;
                // The holder must exist before LoadProductPages, because assigning
                // CurrentProductPage there calls RefreshProductPageHolder, which writes to this
                // holder.
                ProductPageHolder = new Models.ProductPageHolder(20, 5);
                // Grid prices use the COMPO price type, the same id that
                // ProductItemHolderSelectedCommand passes to the add workflow.
                ProductPageHolder.CurrentPriceType = PriceTypeMode.COMPO.Id;

                // Rows are built from Data.ParentSalesOrderDetail first, then the pages are
                // loaded, and loading them selects the first page.
                RefreshSalesOrderItems();
                LoadProductPages();

            }
            // Applied on every initialisation, whatever the navigation data.
            IsNumPanVisible = SettingsService.ShowNumPad;

            // No asynchronous work happens here, so an already completed task is returned.
            return Task.FromResult(true);
        }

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
            get
            { 
                return _ProductPages; 
            }
            set
            {
                SetProperty(ref _ProductPages, value);
                
            }
        }

        public ProductPage CurrentProductPage
        {
            get
            {
                return _CurrentProductPage;
            }
            set
            {
                // Every assignment leaves maximised mode, even when the same page is set again;
                // only a different page continues to the refresh below.
                IsMaxVisibility = false;
                if (_CurrentProductPage == value)
                    return;
                SetProperty(ref _CurrentProductPage, value);
                // Repoints the holder at the new page and rebuilds ProductItemHolders, so the grid
                // shows that page's products.
                RefreshProductPageHolder(_CurrentProductPage);
            }
        }

        public int CurrentPriceType
        {
            get { return _CurrentPriceType; }
            set
            {
                // Requires ProductPageHolder to exist, so it is usable only after InitializeAsync.
                // The change event is raised even when the value is unchanged.
                _CurrentPriceType = value;
                ProductPageHolder.CurrentPriceType = _CurrentPriceType;
                OnPropertyChanged("CurrentPriceType");


            }
        }

        private void RefreshProductPageHolder(ProductPage productPage)
        {
            // The holder keeps its price type and only swaps the page; the product holders are
            // read back ordered by index.
            ProductPageHolder.ProductPage = productPage;
            ProductItemHolders = ProductPageHolder.GetProductItemHoldersOrderByIndex(true);

        }

        internal void LeftProductPage()
        {
            // IndexOf gives -1 when the current page isn't in the list, so the index becomes -2
            // and nothing happens. On the first page the index becomes -1 and nothing happens
            // either.
            int index = ProductPages.IndexOf(CurrentProductPage);
            index--;
            if (index >= 0)
            {
                CurrentProductPage = ProductPages[index];
            }
        }

        internal void RightProductPage()
        {
            // With the current page missing from the list, -1 becomes 0 and the first page is
            // selected. On the last page the index equals Count and nothing happens.
            int index = ProductPages.IndexOf(CurrentProductPage);
            index++;
            if (index < ProductPages.Count)
            {
                CurrentProductPage = ProductPages[index];
            }
        }

        public Models.ProductPageHolder ProductPageHolder
        {
            get { return _ProductPageHolder; }
            set
            {
                SetProperty(ref _ProductPageHolder, value);
            }
        }

        private void LoadProductPages()
        {

            // Reads the cached product set of Data.Product; each set page names a ProductPage by
            // id, and the result lists the pages in the set's array order.
            ProductSetPage[] productSetPages = Models.Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.GetInstance(Data.Product.ProductId).ProductSetPages;
            ObservableCollection<ProductPage> productPages = new ObservableCollection<ProductPage>();
            foreach (ProductSetPage pi in productSetPages)
            {
                ProductPage productPage = Models.ASProductPageManager.GetProductPage(pi.ProductPageId);
                // Dictionary.Add throws if two set pages resolve to an equal ProductPage, so each
                // set page must name a distinct page.
                ProductPageToProductSetPage_Dic.Add(productPage, pi);
                productPages.Add(productPage);
            }
            ProductPages = productPages;

            // Needs at least one set page, otherwise indexing 0 throws. Assigning the first page
            // fills the product grid through the CurrentProductPage setter.
            CurrentProductPage = ProductPages[0];

        }

        public ObservableCollection<SalesOrderItem> SalesOrderItems
        {
            get
            {
                return _SalesOrderItems;
            }
            set
            {
                // Remembers the position of the selected row in the old list, but only when there
                // are both an old and a new list and a selection. For example, if row 3 was
                // selected, the row at index 3 of the new list, or the nearest one before it, is
                // selected afterwards.
                int lastIndex = -1;
                if (_SelectedSalesOrderItem != null && value != null && _SalesOrderItems != null)
                    lastIndex = _SalesOrderItems.IndexOf(_SelectedSalesOrderItem);
                _SalesOrderItems = value;
                OnPropertyChanged("SalesOrderItems");
                // A selected row that wasn't found in the old list gives -1, and the selection is
                // then left as it was.
                if (lastIndex >= 0)
                    TrySelectSalesOrderItem(lastIndex);
            }
        }

        /// <summary>
        /// Selects the row at lastKnownIndex, or the closest earlier row if the list has become
        /// shorter, and returns the index chosen, or -1 when nothing could be selected.
        /// </summary>
        private int TrySelectSalesOrderItem(int lastKnownIndex)
        {
            // Cleared first, so an empty list or a negative index ends with no selection.
            SelectedSalesOrderItem = null;
            if (lastKnownIndex >= 0)
            {
                // For example, with index 4 and 3 rows: 4 and 3 are out of range, so the index
                // drops to 2 and row 2 is selected. With 0 rows the loop runs down to -1 and
                // stops.
                do
                {
                    if (SalesOrderItems.Count > lastKnownIndex)
                        SelectedSalesOrderItem = SalesOrderItems[lastKnownIndex];
                    else
                        lastKnownIndex--;
                } while (SelectedSalesOrderItem == null && lastKnownIndex >= 0);
            }
            // The caller in this class ignores the value; it is -1 when no row was selected.
            return lastKnownIndex;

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
        /// Returns 0 when nothing is selected. For a level header row it returns that header's
        /// level, and for any other row it returns the level of the nearest line at or above it.
        /// </summary>
        public int GetCurrentSalesOrderDetailLevel()
        {
            int level = 0;
            if(SelectedSalesOrderItem != null)
            {
                if (SelectedSalesOrderItem.IsSalesOrderDetailLevel)
                {
                    level = SelectedSalesOrderItem.SalesOrderDetailLevel.Level;
                }
                else
                {
                    // Adjective, discount and similar rows take the level of the line they appear
                    // under.
                    SalesOrderDetail mySalesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(SelectedSalesOrderItem);
                    // Without any line at or above the row, the order's LevelCount is used
                    // instead.
                    if (mySalesOrderDetail != null)
                        level = mySalesOrderDetail.Level;
                    else
                        level = Data.SalesOrder.LevelCount;
                }
            }
            return level;
        }
        
        /// <summary>
        /// Walks up from the given row to the nearest row whose detail has the set flag, checking
        /// lines, details and detail items. A missing item, an item not in the list, or no match
        /// above it all fall back to GetFirstSalesOrderDetail.
        /// </summary>
        SalesOrderDetail GetParentSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                int index = SalesOrderItems.IndexOf(item);
                if (index >= 0)
                {
                    for (int i = index; i >= 0; i--)
                    {
                        if (SalesOrderItems[i].IsSalesOrderLine && SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail.HasSetFlag)
                        {
                            return SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail;
                        }
                        else if (SalesOrderItems[i].IsSalesOrderDetail && SalesOrderItems[i].SalesOrderDetail.HasSetFlag)
                        {
                            return SalesOrderItems[i].SalesOrderDetail;
                        }
                        else if (SalesOrderItems[i].IsSalesOrderDetailItem && SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail.HasSetFlag)
                        {
                            return SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail;
                        }
                    }
                    // Nothing above the row carries the set flag, so the search restarts from the
                    // top of the list.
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
        /// Searches from the top for the first row whose detail has the set flag, using the same
        /// three row kinds as above.
        /// </summary>
        SalesOrderDetail GetFirstSalesOrderDetail()
        {
            if (SalesOrderItems != null)
            {
                for (int i = 0; i < SalesOrderItems.Count; i++)
                {
                    if (SalesOrderItems[i].IsSalesOrderLine && SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail.HasSetFlag)
                    {
                        return SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail;
                    }
                    else if (SalesOrderItems[i].IsSalesOrderDetail && SalesOrderItems[i].SalesOrderDetail.HasSetFlag)
                    {
                        return SalesOrderItems[i].SalesOrderDetail;
                    }
                    else if (SalesOrderItems[i].IsSalesOrderDetailItem && SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail.HasSetFlag)
                    {
                        return SalesOrderItems[i].SalesOrderDetailItem.OriginalSalesOrderDetail;
                    }
                }
                // An empty list, or a list with no set row, falls back to the dialog's parent
                // detail.
                return Data.ParentSalesOrderDetail;
            }
            else
            {
                return Data.ParentSalesOrderDetail;
            }
        }

        /// <summary>
        /// Walks up from the given row, including the row itself, to the nearest line or detail
        /// item and returns its original detail. Level, adjective and discount rows are skipped, so
        /// they resolve to the line they follow. A null item, an item not in the list, or nothing
        /// above it gives null.
        /// </summary>
        SalesOrderDetail GetLastSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            if (item != null)
            {
                int index = SalesOrderItems.IndexOf(item);
                if (index >= 0)
                {
                    for (int i = index; i >= 0; i--)
                    {
                        // A plain detail row is not matched here, unlike in
                        // GetParentSalesOrderDetailFromSelectedItem.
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
        /// Rebuilds the grid from the current page and refreshes its stock values. It is used after
        /// a level removal and after a quantity change, both of which can change what is still
        /// available.
        /// </summary>
        internal virtual void RefreshProductItems()
        {
            ProductItemHolders = ProductPageHolder.GetProductItemHoldersOrderByIndex(true);
            ProductPageHolder.RefreshStockProperties();
        }

        public List<Models.ProductItemHolder> ProductItemHolders
        {
            get { return _ProductItemHolders; }
            set
            {
                SetProperty(ref _ProductItemHolders, value);
            }
        }

        public Models.ProductItemHolder SelectedProductItemHolder
        {
            get { return _SelectedProductItemHolder; }
            set
            {
                SetProperty(ref _SelectedProductItemHolder, value);
            }
        }

        /// <summary>
        /// Turns Value into a quantity. Empty gives 1, "3" gives 3 and "-2" gives -2. Text that
        /// TryParse rejects gives 0, because TryParse sets the out value to 0 when it fails.
        /// </summary>
        int GetValue()
        {
            int qty = 1;
            if (!string.IsNullOrEmpty(Value))
            {
                int.TryParse(Value, out qty);
            }
            return qty;
        }

        public ICommand ProductItemHolderSelectedCommand
        {
            get =>
            new Command(async () =>
            {
                // A tap with no selected holder does nothing.
                if (SelectedProductItemHolder != null)
                {
                    // The product id is nullable and .Value throws when it is null, so every grid
                    // item must carry a product id.
                    Guid? productId = SelectedProductItemHolder.ProductItem.ProductId;
                    Product product = Models.ASProductManager.GetProductById(productId.Value);
                    if (product == null)
                    {
                        // A product missing from the local catalogue stops the tap before the
                        // typed quantity is consumed.
                        await DialogService.ShowAlertAsync("Veuillez recharger la programmation", "Produit inexistant", "Fermer");
                        return;
                    }
                    // The quantity is read and cleared before the stock check, so a refused tap
                    // also loses the typed digits.
                    double _qty = GetValue();
                    ClearValue();

                    decimal? remainingQty = SelectedProductItemHolder.ProductItem.RemainingQty;
                    int? outOfStockAction = SelectedProductItemHolder.ProductItem.OutOfStockAction;

                    // Blocks only when the remaining quantity is known, the product is stock-bound
                    // and its action is the no-sale code. For example, 2 left with 3 requested
                    // shows the alert, while 3 left with 3 requested goes on.
                    if (remainingQty != null && product.IsStockBinding && outOfStockAction != null && outOfStockAction == OutOfStockActionObject.NoSold.Code && remainingQty < (decimal)_qty)
                    {
                        await DialogService.ShowAlertAsync("Qté en stock insuffisante pour commander", null, "Fermer");
                        return;
                    }

                    // All lines added here go directly under the dialog's parent set detail, which
                    // is passed as both parent and root below.
                    SalesOrderDetail parentSalesOrderDetail = Data.ParentSalesOrderDetail;
                    // The level comes from the current page; when direct-level mode is on and the
                    // page is an optional choice, the line goes to level 0 instead.
                    int level = CurrentProductPage.SalesOrderDetailLevel;
                    if (Data.SetToDirectLevelEnabled && CurrentProductPage.IsOptionalChoice)
                        level = 0;


                    // Disables commands (IsEditing becomes true) until the workflow callback runs.
                    IsCommandEnabled = false;


                    // The workflow gets the typed quantity, the COMPO price type, the holder's
                    // unit price and the level chosen above, and it reports back the quantity,
                    // price, configuration, guest name and adjectives to use.
                    _SalesOrderDetailAddViewModel vm = new _SalesOrderDetailAddViewModel(

                        Data.SalesOrder,
                        product,
                        null,
                        _qty,

                        PriceTypeMode.COMPO.Id,

                        SelectedProductItemHolder.UnitPrice,
                        level
                    , null
                    );
                    // The callback always re-enables commands and clears the grid selection, so a
                    // cancelled or failed workflow still leaves the grid usable.
                    vm.RunWorkFlow(async (bool result, AddingSalesOrderDetailInfo addingSalesOrderDetailInfo) =>
                    {
                        IsCommandEnabled = true;
                        SelectedProductItemHolder = null;
                        // No info means the workflow was abandoned, so nothing is added.
                        if (addingSalesOrderDetailInfo == null)
                            return;

                        // A failed workflow shows its message only when it flags an error and has
                        // text.
                        if (!result)
                        {
                            if (addingSalesOrderDetailInfo.IsInError && !string.IsNullOrEmpty(addingSalesOrderDetailInfo.ErrorMessage))
                            {
                                await DialogService.ShowNotificationAsync(addingSalesOrderDetailInfo.ErrorMessage);
                            }
                            return;
                        }

                        // Products needing adjectives are added first and then sent to the
                        // adjective dialog with every line created.
                        if (product.IsAdjectiveRequired || product.IsAdjective2Required)
                        {
                            // The quantity is truncated, so 2.5 gives 2 separate lines in
                            // individual mode.
                            int intQty = (int)addingSalesOrderDetailInfo.Qty;
                            List<SalesOrderDetail> sods = new List<SalesOrderDetail>();
                            // Individual mode splits the quantity into single lines only when the
                            // setting is on, the absolute quantity is at least 2 and the product
                            // allows it. A negative quantity passes this test, but the loop below
                            // then adds nothing.
                            if (SettingsService.AdjectiveMode == (int)EAdjectiveMode.Individual && Math.Abs(addingSalesOrderDetailInfo.Qty) >= 2 && product.IsAdjectiveCompliant)
                            {
                                // mode individuel
                                for (int i = intQty; i > 0; i--)
                                {
                                    // Each pass adds one line of quantity 1 under the parent, at
                                    // the chosen level and set page index, with the adjectives
                                    // returned by the workflow.
                                    SalesOrderDetailResult sodResult = await Models.ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder, parentSalesOrderDetail, parentSalesOrderDetail,
                                        product.ProductId,
                                        DetailTypeFlags.SetElement,
                                        addingSalesOrderDetailInfo.UnitPrice,
                                        addingSalesOrderDetailInfo.ProductConfigurationId,
                                        addingSalesOrderDetailInfo.PriceType,
                                        1,
                                        level,
                                        ProductPageToProductSetPage_Dic[CurrentProductPage].Index,
                                        false,
                                        addingSalesOrderDetailInfo.GuestName,
                                        addingSalesOrderDetailInfo.Adjective1.Name,
                                        addingSalesOrderDetailInfo.Adjective2.Name,
                                        addingSalesOrderDetailInfo.Adjective3.Name
                                        );

                                    if (sodResult != null)
                                    {
                                        sods.Add(sodResult.SalesOrderDetail);

                                    }
                                }
                            }
                            else
                            {

                                // Otherwise one line carries the whole quantity.
                                SalesOrderDetailResult sodResult = await Models.ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder, parentSalesOrderDetail, parentSalesOrderDetail,
                                    product.ProductId,
                                    DetailTypeFlags.SetElement,
                                    addingSalesOrderDetailInfo.UnitPrice,
                                    addingSalesOrderDetailInfo.ProductConfigurationId,
                                    addingSalesOrderDetailInfo.PriceType,
                                    addingSalesOrderDetailInfo.Qty,
                                    level,
                                    ProductPageToProductSetPage_Dic[CurrentProductPage].Index,
                                    false,
                                    addingSalesOrderDetailInfo.GuestName,
                                    addingSalesOrderDetailInfo.Adjective1.Name,
                                        addingSalesOrderDetailInfo.Adjective2.Name,
                                        addingSalesOrderDetailInfo.Adjective3.Name
                                    );

                                if (sodResult != null)
                                {
                                    sods.Add(sodResult.SalesOrderDetail);
                                }
                            }

                            // The adjective dialog is opened on the main thread, since this
                            // callback may run after awaits on another context.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                EditAdjectivesIndividually(sods, product);
                            });




                        }
                        else
                        {
                            // Products without required adjectives are added as a single line,
                            // then routed on to composition, side dish, or straight to finishing.
                            SalesOrderDetailResult sodResult = await Models.ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(Data.SalesOrder, parentSalesOrderDetail, parentSalesOrderDetail,
                            product.ProductId,
                            DetailTypeFlags.SetElement,
                                    addingSalesOrderDetailInfo.UnitPrice,
                                    addingSalesOrderDetailInfo.ProductConfigurationId,
                            addingSalesOrderDetailInfo.PriceType,
                            addingSalesOrderDetailInfo.Qty,
                            level,
                            ProductPageToProductSetPage_Dic[CurrentProductPage].Index,
                            false,
                            addingSalesOrderDetailInfo.GuestName,
                                        addingSalesOrderDetailInfo.Adjective1.Name,
                                        addingSalesOrderDetailInfo.Adjective2.Name,
                                        addingSalesOrderDetailInfo.Adjective3.Name
                            );
                            // Cleared again after the await, in case the grid selection changed
                            // meanwhile.
                            SelectedProductItemHolder = null;
                            // Composition takes precedence over side dish when a product requires
                            // both.
                            if (product.IsCompositionRequired)
                                EditComposition(sodResult.SalesOrderDetail, product);
                            else if (product.IsSideDishRequired)
                                EditSideDish(sodResult.SalesOrderDetail, product);
                            else
                            {
                                FinishSalesOrderDetailAction(sodResult.SalesOrderDetail);
                            }
                        }
                    });

                }
            });
        }

        /// <summary>
        /// Opens the adjective dialog for all lines just added. Whatever its result, the dialog
        /// then closes, the rows rebuild, the last added line is selected, stock refreshes and
        /// completion is checked.
        /// </summary>
        private async void EditAdjectivesIndividually(List<SalesOrderDetail> sods, Product product)
        {
            // Free mode applies when the product's adjective category is non-empty and ends with a
            // comma; for example "A,B," is free mode and "A,B" is not.
            bool isFreeMode = !string.IsNullOrEmpty(product.AdjectiveCategory) && product.AdjectiveCategory.EndsWith(",");
            await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(new SalesOrderAdjectiveDialogConfig
            {
                SalesOrder = Data.SalesOrder,
                IsFreeMode = isFreeMode,
                SalesOrderDetails = sods,
                AdjectiveCategories = Models.ASAdjectiveManager.GetRequiredAdjectiveCategories(product.ProductId)
            },
                        async (dialogResult, vm) =>
                        {
                            await NavigationService.CloseDialogAsync(true);
                            RefreshSalesOrderItems();
                            // Selects the last line added. A negative quantity in individual
                            // mode adds no line, so the list can be empty.
                            if (sods.Count > 0)
                                SetSelectedItem(sods[sods.Count - 1].SalesOrderDetailId);
                            ProductPageHolder.RefreshStockProperties();
                            await TryOkClose();
                        }, true);
        }


        /// <summary>
        /// The rows must be rebuilt before SetSelectedItem searches them, or a newly added line
        /// would not be found. Stock then refreshes and completion is checked, which may end the
        /// dialog.
        /// </summary>
        private async void FinishSalesOrderDetailAction(SalesOrderDetail salesOrderDetail)
        {
            RefreshSalesOrderItems();
            SetSelectedItem(salesOrderDetail.SalesOrderDetailId);
            ProductPageHolder.RefreshStockProperties();
            await TryOkClose();
        }

        /// <summary>
        /// Runs after each add or quantity change. An incomplete set does nothing more here,
        /// because CheckIfCompleted has already moved to the failing page.
        /// </summary>
        private async Task TryOkClose()
        {
            int? optionalLevel;
            
            if (CheckIfCompleted(out optionalLevel))
            {
                // Complete but with an optional page still short: only a toast is shown, and the
                // user keeps editing.
                if (optionalLevel != null)
                {
                    if (!string.IsNullOrEmpty(ValidationMessage))
                        DialogService.ShowToastAsync(ValidationMessage, 2);
                }
                else
                {
                    // Fully complete: the user confirms, and a yes either calls Callback or closes
                    // the dialog with true.
                    bool dialogResult = await DialogService.ShowConfirmAsync("Valider?", "Formule complète", "Oui", "Non");
                    if (dialogResult)
                    {
                        if (Callback != null)
                            Callback(true, this);
                        else
                            await NavigationService.CloseDialogAsync(true);
                    }
                }
            }
        }

        private void RefreshSalesOrderItems()
        {
            // The order's level count decides how the child details are grouped into level rows.
            int levelCount = Data.SalesOrder.LevelCount;

            // With no parent, or a parent with no children, the list is empty but not null, so
            // later Count checks are safe.
            if (Data.ParentSalesOrderDetail == null || Data.ParentSalesOrderDetail.SalesOrderDetails == null)
            {
                SalesOrderItems = new ObservableCollection<SalesOrderItem>();
            }
            else
            {
                // Assigned through the property so the previous selection is carried over by
                // position.
                SalesOrderItems = Models.ASSalesOrderDetailManager.GetSalesOrderItemsByLevel(Data.ParentSalesOrderDetail.SalesOrderDetails, levelCount, 
                    false, false, false);
            }
        }

        /// <summary>
        /// Selects the first row whose item id matches; with no match the current selection stays.
        /// </summary>
        public virtual void SetSelectedItem(Guid itemId)
        {
            if (SalesOrderItems == null)
                return;
            foreach (SalesOrderItem item in SalesOrderItems)
            {
                if (item.GetItemId() == itemId)
                {
                    SelectedSalesOrderItem = item;
                    break;
                }
            }
        }

        private async void EditSideDish(SalesOrderDetail salesOrderDetail, Product product)
        {
            // The root is taken from the whole order so the side-dish dialog can work on both the
            // new line and its root.
            SalesOrderDetail rootSalesOrderDetail = Models.ASSalesOrderDetailManager.GetRootSalesOrderDetail(Data.SalesOrder, salesOrderDetail);
            ProductPage productPage = Models.ASProductPageManager.GetExtraProductPage(product);
            if (productPage == null)
            {
                // A missing extra page only raises a toast here; the method still goes on to open
                // the dialog with that page, unlike EditComposition.
                DialogService.ShowToastAsync("Il n'existe de supplément pour cet article", 1);
            }

            await NavigationService.ShowDialogAsync<SalesOrderSideDishDialogViewModel>(new SalesOrderSideDishDialogConfig
            {
                SalesOrder = Data.SalesOrder,
                ParentSalesOrderDetail = salesOrderDetail,
                RootSalesOrderDetail = rootSalesOrderDetail,

                ProductPage = productPage

            },
            async (dialogResult, vm) =>
            {
                // The dialog is closed first; rows and stock are refreshed only when it returns
                // true. Completion is not checked on this path.
                await NavigationService.CloseDialogAsync(true);
                if (dialogResult.GetValueOrDefault())
                {
                    RefreshSalesOrderItems();
                    ProductPageHolder.RefreshStockProperties();
                }
            }, true);




        }


        /// <summary>
        /// Opens the composition dialog for a new line. Without a composition page or a composition
        /// rule, the line is finished as a plain one instead.
        /// </summary>
        private async void EditComposition(SalesOrderDetail salesOrderDetail, Product product)
        {
            SalesOrderDetail rootSalesOrderDetail = Models.ASSalesOrderDetailManager.GetRootSalesOrderDetail(Data.SalesOrder, salesOrderDetail);
            ProductPage compoProductPage = Models.ASProductPageManager.GetCompoProductPage(product);
            if (compoProductPage == null)
            {
                DialogService.ShowToastAsync("Il n'existe de composition pour cet article", 1);
                FinishSalesOrderDetailAction(salesOrderDetail);
                return;
            }

            // Both the composition page and its set page rule are needed by the dialog config.
            ProductSetPage productSetPage = Models.ASProductPageManager.GetCompoProductSetPage(product);
            if (productSetPage == null)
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

                ProductSetPage = productSetPage
            },
                        async (dialogResult, vm) =>
                        {
                            // Finishes the line whatever the dialog result, so the rows,
                            // selection, stock and completion check are refreshed in every case.
                            await NavigationService.CloseDialogAsync(true);

                            FinishSalesOrderDetailAction(salesOrderDetail);
                        }, true);
        }

        public ICommand EditSideDishSalesOrderDetailCommand
        {
            get =>
            new Command<SalesOrderItem>((item) =>
            {
                // Only rows with status New qualify; a null item or any other status shows the
                // refusal toast.
                bool isNew = item?.Status == ESalesStatus.New;
                if (isNew)
                {
                    try
                    {
                        // Resolves the line this row belongs to; a row with no line above it does
                        // nothing.
                        SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                        if (salesOrderDetail == null)
                        {
                            return;
                        }
                        EditSideDish(salesOrderDetail, Models.ASProductManager.GetProductById(salesOrderDetail.ProductId));
                    }
                    finally
                    {
                        // EditSideDish is async void, so this runs as soon as that call returns,
                        // which is at its first pending await, not when the dialog ends.
                        IsBusy = false;
                    }
                }
                else
                {
                    DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                }
            });
        }

        public ICommand EditAdjectivesCommand
        {
            get =>
            new Command<SalesOrderItem>(async (item) =>
            {
                // Same status rule as the side-dish command: only New rows may be edited.
                bool isNew = item?.Status == ESalesStatus.New;
                if (isNew)
                {
                    SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                    if (salesOrderDetail == null)
                    {
                        return;
                    }
                    // Opens the adjective dialog in free mode for one line, with the categories of
                    // that line's product; the rows are rebuilt only when the dialog returns true.
                    await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(new SalesOrderAdjectiveDialogConfig
                    {
                        SalesOrder = Data.SalesOrder,
                        IsFreeMode = true,
                        SalesOrderDetails = new List<SalesOrderDetail>(new SalesOrderDetail[] { salesOrderDetail }),
                        AdjectiveCategories = Models.ASAdjectiveManager.GetProductAdjectiveCategories(Models.ASProductManager.GetProductById(salesOrderDetail.ProductId), true, true)
                    },
                        async (dialogResult, vm) =>
                        {
                            await NavigationService.CloseDialogAsync(true);
                            if (dialogResult.GetValueOrDefault())
                            {
                                RefreshSalesOrderItems();
                            }
                        }, true);
                }
                else
                {
                    DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                }
            });
        }

        public ICommand ToggleMaxVisibilityCommand
        {
            get => new Command(() =>
            {
                // Flips the same flag that selecting any page sets to false.
                IsMaxVisibility = !IsMaxVisibility;
            });
        }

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

        public bool IsNumPanVisible
        {
            get { return _IsNumPanVisible; }
            set { SetProperty(ref _IsNumPanVisible, value); }
        }

        public ICommand SetQtyCommand
        {
            get =>
            new Command(async () =>
            {
                // Asks for a new quantity of the whole set, starting from the parent's current
                // quantity; the number dialog is closed before the result is applied, and only a
                // true result changes anything.
                await NavigationService.ShowNumberDialogAsync("CHANGEMENT DE QUANTITE", "Entrer la nouvelle quantité pour " + Data.ParentSalesOrderDetail.Name, Data.ParentSalesOrderDetail.Qty, (dialogResult, newQty) =>
                {
                    NavigationService.CloseDialogAsync(true);
                    if (dialogResult.GetValueOrDefault())
                    {
                        ChangeQtySet(Data.ParentSalesOrderDetail, newQty);
                    }
                }
                    , true);
            });
        }

        /// <summary>
        /// Changes the quantity of the set detail itself. When the change leaves no root detail,
        /// the parent is cleared and the dialog ends through Callback or by closing; otherwise the
        /// rows are refreshed and completion is checked.
        /// </summary>
        protected async void ChangeQtySet(SalesOrderDetail setSalesOrderDetail, double qty)
        {
            // A zero quantity means removing the set, so it is confirmed first; answering no
            // leaves everything unchanged.
            if (qty == 0.0)
            {
                bool dialogResult = await DialogService.ShowConfirmAsync(String.Format("Supprimer {0} {1}?", setSalesOrderDetail.Qty, setSalesOrderDetail.Name), "Confirmation", "Oui", "Non");
                if (dialogResult)
                {
                    ChangeQtySalesOrderDetailResult result = await Models.ASSalesOrderDetailManager.ChangeQtySalesOrderDetailAsync(Data.SalesOrder, setSalesOrderDetail, qty, false);
                    // A null root means the set no longer exists, so nothing is left for this
                    // dialog to edit.
                    if (result.RootSalesOrderDetail == null)
                    {
                        Data.ParentSalesOrderDetail = null;
                        if (Callback != null)
                            Callback(true, this);
                        else
                            await NavigationService.CloseDialogAsync(true);
                    }
                    else
                    {
                        // FinishSalesOrderDetailAction selects the row with the set detail's id if
                        // one exists, and otherwise the current selection stays.
                        FinishSalesOrderDetailAction(setSalesOrderDetail);
                    }
                }
            }
            else
            {
                ChangeQtySalesOrderDetailResult result = await Models.ASSalesOrderDetailManager.ChangeQtySalesOrderDetailAsync(Data.SalesOrder, setSalesOrderDetail, qty, false);
                if (result.RootSalesOrderDetail == null)
                {
                    Data.ParentSalesOrderDetail = null;
                    if (Callback != null)
                        Callback(true, this);
                    else
                        await NavigationService.CloseDialogAsync(true);
                }
                else
                {
                    FinishSalesOrderDetailAction(setSalesOrderDetail);
                }

            }
        }

        
        /// <summary>
        /// Deletes a whole line, or removes a level, an adjective or a discount row. Every kind
        /// requires status null or New; other statuses show a notification. Detail item rows and
        /// any other kind do nothing.
        /// </summary>
        public Command<SalesOrderItem> DeleteSalesOrderDetailCommand
        {
            get
            {
                return _DeleteSalesOrderDetailCommand ?? (_DeleteSalesOrderDetailCommand = new Command<SalesOrderItem>(async (item) =>
                {
                    // The list must also be non-empty, which holds whenever a row from it was
                    // passed.
                    if (item == null)
                        return;
    
                    if (SalesOrderItems != null && SalesOrderItems.Count > 0)
                    {
                        if (item.Status == null || item.Status == ESalesStatus.New)
                        {
                            if (item.IsSalesOrderLine)
                            {
                                SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                                // oneOnly is false, so the line's quantity goes straight to 0
                                // instead of dropping by one.
                                CheckRemoveSalesOrderDetail(salesOrderDetail, false);
                            }
                            else if (item.IsSalesOrderDetailLevel)
                            {
                                // Removing a level changes the order, so this branch refreshes
                                // the product grid and the row list before reselecting.
                                int lastKnownIndex = SalesOrderItems.IndexOf(item);
                                Data.SalesOrder = Models.ASSalesOrderDetailManager.RemoveLevel(Data.SalesOrder, item.SalesOrderDetailLevel.Level);
                                
                                // The grid is refreshed first, so the stock shown matches the
                                // order without that level, and then the rows are rebuilt and the
                                // old position is reselected.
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
                                    // Looks up the parent detail by id in the whole order only
                                    // when the line has one; otherwise null is passed.
                                    if (salesOrderDetail.ParentSalesOrderDetailId.HasValue)
                                        parentSalesOrderDetail = Models.ASSalesOrderDetailManager.FindSalesOrderDetail(Data.SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
                                    // The returned order replaces Data.SalesOrder before the rows
                                    // are rebuilt, so the list reflects the removal.
                                    SalesOrderDetailResult res = Models.ASSalesOrderDetailManager.RemoveAdjective(Data.SalesOrder, salesOrderDetail, item.SalesOrderDetailAdjective, parentSalesOrderDetail);
                                    Data.SalesOrder = res.SalesOrder;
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
                                    // A 0% percentage discount is set, which takes the discount
                                    // off the line.
                                    SalesOrderDetailResult res = Models.ASSalesOrderDetailManager.SetSalesOrderDetailDiscount(0, ESpecialOfferType.ESOT_PERCENTAGE, salesOrderDetail, Data.SalesOrder);
                                    Data.SalesOrder = res.SalesOrder;
                                    RefreshSalesOrderItems();
                                    TrySelectSalesOrderItem(lastKnownIndex);

                                }
                            }
                        }
                        else
                        {
                            // Rows with another status are refused with a notification rather than
                            // a toast.
                            await DialogService.ShowNotificationAsync("Impossible de réaliser cette action sur la télécommande");
                        }
                    }
                }, (item) =>
                {
                    // Always executable; the checks happen inside the command.
                    return true;
    
                }));
            }
        }
        
        
        public Command<SalesOrderItem> RemoveSalesOrderDetailCommand
        {
            get
            {
                // Decrements a line or detail item by one, or removes a level, an adjective or a
                // discount row. Unlike the delete command, lines and detail items are decremented
                // whatever their status; the other kinds require status null or New.
                return _RemoveSalesOrderDetailCommand ?? (_RemoveSalesOrderDetailCommand = new Command<SalesOrderItem>((item) =>
                {
                    if (item == null)
                        return;
                    if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                    {

                        // The position is taken before any change so the same spot can be
                        // reselected once the list has been rebuilt.
                        int lastKnownIndex = SalesOrderItems.IndexOf(item);
                        if (item.IsSalesOrderLine || item.IsSalesOrderDetailItem)
                        {
                            SalesOrderDetail salesOrderDetail = null;
                            if (item.IsSalesOrderDetailItem)
                                salesOrderDetail = item.SalesOrderDetailItem.OriginalSalesOrderDetail;
                            else
                                salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                            // oneOnly is true, so the quantity drops by one, clamped at 0.
                            CheckRemoveSalesOrderDetail(salesOrderDetail, true);
                        }

                        else if (item.IsSalesOrderDetailLevel)
                        {
                            if (item.Status == null || item.Status == ESalesStatus.New)
                            {
                                // Unlike the delete command, the product grid is not refreshed
                                // here, only the rows.
                                Data.SalesOrder = Models.ASSalesOrderDetailManager.RemoveLevel(Data.SalesOrder, item.SalesOrderDetailLevel.Level);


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
                            if (item.Status == null || item.Status == ESalesStatus.New)
                            {
                                SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                                if (salesOrderDetail != null)
                                {
                                    SalesOrderDetail parentSalesOrderDetail = null;
                                    if (salesOrderDetail.ParentSalesOrderDetailId.HasValue)
                                        parentSalesOrderDetail = Models.ASSalesOrderDetailManager.FindSalesOrderDetail(Data.SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
                                    SalesOrderDetailResult res = Models.ASSalesOrderDetailManager.RemoveAdjective(Data.SalesOrder, salesOrderDetail, item.SalesOrderDetailAdjective, parentSalesOrderDetail);
                                    Data.SalesOrder = res.SalesOrder;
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
                            if (item.Status == null || item.Status == ESalesStatus.New)
                            {
                                SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                                if (salesOrderDetail != null)
                                {
                                    SalesOrderDetailResult res = Models.ASSalesOrderDetailManager.SetSalesOrderDetailDiscount(0, ESpecialOfferType.ESOT_PERCENTAGE, salesOrderDetail, Data.SalesOrder);
                                    Data.SalesOrder = res.SalesOrder;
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
                }, (item) =>
                {
                    return true;

                }));
            }
        }

        /// <summary>
        /// Lines flagged as package elements cannot be removed or decremented on their own; a
        /// notification is shown and nothing changes.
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

        protected void RemoveSalesOrderDetail(SalesOrderDetail salesOrderDetail, bool oneOnly)
        {
            if (oneOnly)
            {
                // Example: quantity 3 gives 2; quantity 1 gives 0, which removes the line;
                // quantity 0.5 gives -0.5, which is clamped to 0.
                double currQty = salesOrderDetail.Qty;
                currQty--;
                if (currQty < 0)
                    currQty = 0;
                ChangeQtySalesOrderDetail(salesOrderDetail, currQty);
            }
            else
            {
                ChangeQtySalesOrderDetail(salesOrderDetail, 0);
            }
        }

        /// <summary>
        /// Runs the quantity-change workflow and, when it reports a result, rebuilds the rows and
        /// grid and checks completion, which may prompt to validate. A null result leaves the view
        /// unchanged.
        /// </summary>
        protected virtual void ChangeQtySalesOrderDetail(SalesOrderDetail salesOrderDetail, double qty)
        {
            _ChangeQtySalesOrderDetailViewModel vm = new _ChangeQtySalesOrderDetailViewModel(Data.SalesOrder, salesOrderDetail, qty);
            vm.RunWorkFlow(async (bool runResult, ChangeQtySalesOrderDetailResult result) =>
            {
                if(result != null)
                {
                    RefreshSalesOrderItems();
                    RefreshProductItems();
                    await TryOkClose();
                }
            });
        }



        /// <summary>
        /// Validates on demand. A complete set, optional shortfalls included, calls Callback or
        /// closes the dialog without the confirmation TryOkClose asks for; an incomplete set shows
        /// the validation message as a toast.
        /// </summary>
        public ICommand OkCommand
        {
            get =>
            new Command(() =>
            {
                int? optionalLevel;
                optionalLevel = null;
                // CheckIfCompleted also moves to the page that failed, or to the last short
                // optional page.
                if (CheckIfCompleted(out optionalLevel))
                {
                    if (Callback != null)
                        Callback(true, this);
                    else
                        NavigationService.CloseDialogAsync(true);
                }
                else
                {
                    if (!string.IsNullOrEmpty(ValidationMessage))
                        DialogService.ShowToastAsync(ValidationMessage, 2);
                }
            });
        }

        public Command<SalesOrderItem> AddSalesOrderDetailCommand
        {
            get
            {
                // Adds one to a line or detail item whose status is null or New; other row kinds
                // do nothing, and other statuses show a notification.
                return _AddSalesOrderDetailCommand ?? (_AddSalesOrderDetailCommand = new Command<SalesOrderItem>(async (item) =>
                {
                    if (item == null)
                        return;

                    if (SalesOrderItems != null && SalesOrderItems.Count > 0 && item != null)
                    {

                        if (item.Status == null || item.Status == ESalesStatus.New)
                        {
                            int lastKnownIndex = SalesOrderItems.IndexOf(item);
                            if (item.IsSalesOrderLine || item.IsSalesOrderDetailItem)
                            {
                                SalesOrderDetail salesOrderDetail;
                                if (item.IsSalesOrderDetailItem)
                                    salesOrderDetail = item.SalesOrderDetailItem.OriginalSalesOrderDetail;
                                else
                                    salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                                // Reuses the quantity-change workflow with quantity plus one, so
                                // the same refresh and completion check follow.
                                ChangeQtySalesOrderDetail(salesOrderDetail, salesOrderDetail.Qty + 1);
                            }
                        }
                        else
                        {
                            await DialogService.ShowNotificationAsync("Impossible de réaliser cette action sur la télécommande");

                        }
                    }
                }, (item) =>
                {
                    return true;

                }));
            }

        }

        /// <summary>
        /// Written by the completion checks and shown as a toast by OkCommand and TryOkClose; it is
        /// set again on every check.
        /// </summary>
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Wraps InternalCheckIfCompleted: clears the message, runs the check, navigates to the
        /// page it reports and returns its result. optionalLevel stays non-null when an optional
        /// page is short.
        /// </summary>
        private bool CheckIfCompleted(out int? optionalLevel)
        {
            bool ok = false;
            ProductPage incompleteProductPage = null;
            ValidationMessage = null;
            ok = InternalCheckIfCompleted(Data.ParentSalesOrderDetail, out incompleteProductPage, out optionalLevel);
            if (ok)
            {
                ValidationMessage = string.Format("VALIDATION POSSIBLE");
                // Even on success the page is changed when an optional page is short, so the user
                // sees what is still missing.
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
        /// Only the page is used; assigning it also rebuilds the grid. A null page, meaning nothing
        /// is short, keeps the current page.
        /// </summary>
        private void GoToIncompleteLevel(ProductPage incompleteProductPage, int? optionalLevel)
        {
            if (incompleteProductPage != null)
                CurrentProductPage = incompleteProductPage;
        }

        /// <summary>
        /// Compares, page by page, the quantity of non-cancelled children placed on that page with
        /// what the page expects. It stops at the first too-high quantity or at the first shortfall
        /// on a page whose name doesn't start with "("; such shortfalls only set optionalLevel. A
        /// null set detail counts as complete.
        /// </summary>
        private bool InternalCheckIfCompleted(SalesOrderDetail setSalesOrderDetail, out ProductPage incompleteProductPage, out int? optionalLevel)
        {
            bool ok = true;
            incompleteProductPage = null;
            optionalLevel = null;
            if (setSalesOrderDetail == null)
                return true;

            double parentQty = setSalesOrderDetail.Qty;
            // Page i of ProductPages corresponds to LevelInSet i, counted from 1.
            int nLevel = ProductPages.Count;
            for (int i = 1; i <= nLevel; i++)
            {
                // Example: children on level 1 with quantities 1 and 1, one of them cancelled, sum
                // to 1.
                double detailQty = setSalesOrderDetail.SalesOrderDetails == null ? 0 : setSalesOrderDetail.SalesOrderDetails.Where(sod => sod.LevelInSet == i && !sod.IsCancelled).Sum(sod => sod.Qty);
                ProductPage level = ProductPages[i - 1];
                List<ProductItem> productItems = Models.ASProductItemManager.GetProductItems(level.ProductPageId);
                // A page with no products expects a net quantity of 0: a positive sum is too many,
                // and a negative sum is reported as missing its absolute value, so -1 reports 1.
                if (productItems.Count == 0)
                {

                    if (detailQty != 0)
                    {
                        incompleteProductPage = level;
                        // A surplus always fails, even on a page whose name starts with "(".
                        if (detailQty > 0)
                        {
                            ValidationMessage = string.Format("IL Y A TROP DE {0}", level.Name);
                            ok = false;
                            break;
                        }
                        else
                        {
                            ValidationMessage = string.Format("IL MANQUE {0} {1}", -detailQty, level.Name);
                            // A name starting with "(" makes the shortfall optional: the level is
                            // noted, the loop goes on, and a later optional page replaces it.
                            if (level.Name.StartsWith("("))
                                optionalLevel = i;
                            else
                            {
                                ok = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A page with products expects exactly the parent's quantity. Example: a set
                    // of quantity 2 with 1 item on this level is short by 1; with 3 items it is
                    // too many.
                    if (detailQty != parentQty)
                    {
                        incompleteProductPage = level;
                        if (detailQty > parentQty)
                        {
                            ok = false;
                            ValidationMessage = string.Format("IL Y A TROP DE {0}", level.Name);
                            break;
                        }
                        else
                        {
                            // The message names how many are missing, parentQty - detailQty,
                            // together with the page name.
                            ValidationMessage = string.Format("IL MANQUE {0} {1}", parentQty - detailQty, level.Name);
                            if (level.Name.StartsWith("("))
                                optionalLevel = i;
                            else
                            {
                                ok = false;
                                break;
                            }
                        }
                    }
                }
            }
            // Any success replaces a shortfall message left by an optional page, so a complete set
            // always reports the validation-possible text.
            if (ok)
            {
                ValidationMessage = string.Format("VALIDATION POSSIBLE");
            }
            return ok;
        }

        /// <summary>
        /// Moves a line to the next level and reselects it. The item must not be null, because
        /// IsSalesOrderLine is read without a check. Other row kinds do nothing.
        /// </summary>
        public Command<SalesOrderItem> MoveToNextLevelCommand
        {
            get
            {
                return _MoveToNextLevelCommand ?? (_MoveToNextLevelCommand = new Command<SalesOrderItem>((item) =>
                {
                    if (item.IsSalesOrderLine)
                    {
                        SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;

                        Models.ASSalesOrderDetailManager.MoveToNextLevel(Data.SalesOrder,salesOrderDetail);
                        RefreshSalesOrderItems();
                        // Scans from the end and assigns every matching row, so the match with the
                        // lowest index ends up selected.
                        for (int i = SalesOrderItems.Count - 1; i >= 0; i--)
                        {
                            if (SalesOrderItems[i].IsSalesOrderLine && SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId)
                            {

                                SelectedSalesOrderItem = SalesOrderItems[i];
                            }
                        }
                    }
                }, (item) =>
                {
                    return true;

                }));
            }
        }



        public Command<SalesOrderItem> MoveToPreviousLevelCommand
        {
            get
            {
                // Moves a line to the previous level and reselects it. Lines already at level 0
                // stay put, and the item must not be null.
                return _MoveToPreviousLevelCommand ?? (_MoveToPreviousLevelCommand = new Command<SalesOrderItem>(async (item) =>
                {
                    if (item.IsSalesOrderLine)
                    {
                        SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                        if (salesOrderDetail.Level == 0)
                            return;
                        // A line already sent (status Requested) may not move from level 1 up to
                        // level 0, the direct level; other levels may still move up.
                        if (salesOrderDetail.SendStatus == (int)ESendStatus.Requested && salesOrderDetail.Level == 1)
                        {
                            await DialogService.ShowNotificationAsync("Un article envoyé ne peut pas remonter au niveau direct");
                            return;
                        }

                        Models.ASSalesOrderDetailManager.MoveToPreviousLevel(Data.SalesOrder, salesOrderDetail);
                        RefreshSalesOrderItems();
                        // Same reselection as the next-level command: the lowest-index row with
                        // the line's id ends up selected.
                        for (int i = SalesOrderItems.Count - 1; i >= 0; i--)
                        {
                            if (SalesOrderItems[i].IsSalesOrderLine && SalesOrderItems[i].SalesOrderLine.OriginalSalesOrderDetail.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId)
                            {
                                SelectedSalesOrderItem = SalesOrderItems[i];
                            }
                        }






                    }
                }, (item) =>
                {
                    return true;

                }));
            }
        }


    }
}
