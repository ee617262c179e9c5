/*
 * Runs the order-taking screen and its loop between the home page and an order. StartAsync keeps
 * showing the init dialog until a machine id and a loaded configuration exist, then ShowUserAction
 * opens the home page. Each time the home page answers, ShowSalesOrder loads the current order, or
 * the home page opens again. Edits are made through ASSalesOrderDetailManager and the workflow
 * view models, which hand back a SalesOrder. That order is assigned through the SalesOrder setter,
 * which copies it into OpSalesOrder, and RefreshSalesOrderItems then rebuilds the rows. Sending,
 * holding, printing a note and quitting all end in CloseSalesOrder, except the send-and-continue
 * commands, which keep the order open.
 */
using Brimera.ApplicationObjects;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using JalvoVan.Views.Orders;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using OpSalesOrder = JalvoVan.Models.Appx.OpData.OpSalesOrder;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// The order page, root of the application. At start it makes sure the terminal is set up
    /// (InitDialog), then shows the home page (UserActionView) over itself. The home page answers
    /// once one of its workflows made an order current (Appx.CurrentOpSalesOrder); the order is
    /// then taken here (product keyboard, lines, courses) until it is sent, held or left, and the
    /// home page is shown again.
    /// </summary>
    public class SalesOrderMainViewModel : ViewModelBase
    {
        /// <summary>
        /// The wrapper held in Appx.CurrentOpSalesOrder. It carries the order, its merge mode, its
        /// read mode and the max-visibility flag, and stays in step with _SalesOrder through the
        /// SalesOrder setter.
        /// </summary>
        private OpSalesOrder _OpSalesOrder;
        private SalesOrder _SalesOrder;
        private ProductPageHolder _ProductPageHolder;
        private ObservableCollection<ProductPage> _ProductPages;
        private ProductPage _CurrentProductPage;
        /// <summary>
        /// Its setter reloads the page list each time, even for the same value.
        /// </summary>
        private EProductPageType _CurrentProductPageType;
        /// <summary>
        /// Holds 0 to PriceTypeMode.COMPO.Id, stepped by ChangePriceTypeCommand and pushed into
        /// ProductPageHolder.
        /// </summary>
        private int _CurrentPriceType;
        private ObservableCollection<SalesOrderItem> _SalesOrderDetails;
        private SalesOrderItem _SelectedSalesOrderItem;
        private bool _IsMaxVisibility;
        private bool _IsOptionsVisible;
        /// <summary>
        /// Set to false while the add-product workflow runs, so taps on other products are ignored
        /// until its callback.
        /// </summary>
        private bool _IsCommandEnabled = true;
        /// <summary>
        /// Guards the 30-second clock timer so that running InitializeAsync again does not start a
        /// second one.
        /// </summary>
        private bool _IsClockStarted;

        public SalesOrderMainViewModel()
        {
            // One holder is kept for the page's whole life; page changes only swap its ProductPage
            // and price type.
            ProductPageHolder = new ProductPageHolder(10, 5);
        }

        #region Start / home page

        /// <summary>
        /// Executée à l'ouverture de la page racine par NavigationService.InitializeAsync.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            // InitializeAsync can run more than once, but the timer is started only on the first
            // run.
            if (!_IsClockStarted)
            {
                _IsClockStarted = true;
                // The clock labels are refreshed every 30 seconds.
                Device.StartTimer(TimeSpan.FromSeconds(30), () =>
                {
                    OnPropertyChanged(nameof(LocalizedTime));
                    OnPropertyChanged(nameof(LocalizedDate));
                    // Returning true keeps the timer repeating for the life of the app.
                    return true;
                });
            }
            await StartAsync();
        }

        /// <summary>
        /// The terminal needs a machine id and a configuration in which the server knows it;
        /// otherwise the init dialog is shown until it has one.
        /// </summary>
        private async Task StartAsync()
        {
            // The checks short-circuit in order: with no machine id the configuration is not
            // loaded at all, and a failed load skips the machine lookup.
            if (string.IsNullOrEmpty(SettingsService.PosMachineId) || !await LoadConfigObjectAsync() || ASPosMachineManager.GetCurrent() == null)
            {
                // The init dialog's callback closes it and calls StartAsync again, so setup
                // repeats until all three checks pass.
                await NavigationService.ShowDialogAsync<InitDialogViewModel>(async (dialogResult, vm) =>
                {
                    await NavigationService.CloseDialogAsync(false);
                    await StartAsync();
                }, true);
                return;
            }
            // Not awaited, since ShowUserAction is async void. The home page answers later through
            // its own callback.
            ShowUserAction();
        }

        /// <summary>
        /// Loads the configuration from the server; false when it could not be loaded.
        /// </summary>
        private async Task<bool> LoadConfigObjectAsync()
        {
            try
            {
                IsBusy = true;
                // A load that throws keeps the previous configuration in Appx and returns false.
                ConfigObject configObject = await ConfigDataStore.GetConfigObjectAsync();
                Appx.LoadConfigObject(configObject);
                // Runs only after LoadConfigObject, so the credentials come from the newly loaded
                // configuration.
                ASPosMachineManager.RefreshWebApiClientCredentials();
                return true;
            }
            catch (Exception ex)
            {
                // The error is shown to the user before false is returned, so callers need not
                // report it again.
                await DialogService.ShowAlertAsync(ex.Message, "Chargement de la programmation", "Fermer");
                return false;
            }
            finally
            {
                // IsBusy is cleared on both success and failure.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Shows the home page over the order page. It is not awaited: the home page answers through
        /// its callback once an order is current (or when it is dismissed, it is shown again).
        /// </summary>
        private async void ShowUserAction()
        {
            // An expired configuration is reloaded before the home page opens. If the reload
            // fails, its alert shows and the home page opens with the configuration already
            // loaded.
            if (Appx.IsConfigObjectExpired(SettingsService.ConfigTimeOutInH))
                await LoadConfigObjectAsync();

            // The last argument is passed as true, as in every dialog call in this class.
            await NavigationService.ShowDialogAsync<UserActionViewModel>(async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);
                // The home page answers once it is done. With no current order it is simply shown
                // again, so the app always returns to it.
                if (Appx.CurrentOpSalesOrder != null)
                    ShowSalesOrder(Appx.CurrentOpSalesOrder);
                else
                    ShowUserAction();
            }, true);
        }

        /// <summary>
        /// Takes the current order: product keyboard on its first page, lines refreshed.
        /// </summary>
        private void ShowSalesOrder(OpSalesOrder opSalesOrder)
        {
            // OpSalesOrder is set first, so the SalesOrder setter just after it writes into the
            // new wrapper and not into the previous one.
            OpSalesOrder = opSalesOrder;
            SalesOrder = opSalesOrder.SalesOrder;
            // Restores the visibility the order had when it was last left, because the
            // IsMaxVisibility setter stores it in the wrapper.
            IsMaxVisibility = opSalesOrder.IsMaxVisibility;
            IsOptionsVisible = false;
            CurrentPriceType = 0;
            // Always resets to the Standard keyboard and its first page, since this setter reloads
            // even when the value is unchanged.
            CurrentProductPageType = EProductPageType.Standard;
            SelectedSalesOrderItem = null;
            RefreshSalesOrderItems();
        }

        /// <summary>
        /// The order is left (sent, held or abandoned): the home page comes back.
        /// </summary>
        private void CloseSalesOrder()
        {
            // The global is cleared before the home page opens, so its answer is judged only on an
            // order chosen there.
            Appx.CurrentOpSalesOrder = null;
            OpSalesOrder = null;
            SalesOrder = null;
            // An empty list rather than null. With SalesOrder now null, the footer hides as well.
            SalesOrderDetails = new ObservableCollection<SalesOrderItem>();
            ShowUserAction();
        }

        #endregion

        #region Properties

        public OpSalesOrder OpSalesOrder
        {
            get { return _OpSalesOrder; }
            set { SetProperty(ref _OpSalesOrder, value); }
        }

        public SalesOrder SalesOrder
        {
            get { return _SalesOrder; }
            set
            {
                // The managers return a SalesOrder that is assigned here. Copying it into
                // OpSalesOrder keeps the wrapper used for sending up to date.
                SetProperty(ref _SalesOrder, value);
                if (OpSalesOrder != null && value != null)
                    OpSalesOrder.SalesOrder = value;
                // The title follows each new order, and is null once the order is left.
                Title = value?.NameGuestCountString;
                OnPropertyChanged(nameof(IsLIM));
            }
        }

        public bool IsLIM
        {
            // The sales type is looked up by name from the order; an unknown name makes IsLIM
            // false.
            get { return SalesOrder != null && ASSalesTypeManager.GetSalesTypeByName(SalesOrder.SalesTypeName)?.SalesTypeId == SalesType.LIM_Id; }
        }

        /// <summary>
        /// Both clock strings are computed on every read, so the timer's change notifications are
        /// enough to refresh them.
        /// </summary>
        public string LocalizedTime => DateTime.Now.ToString("HH:mm");

        /// <summary>
        /// Formats as the abbreviated day name, the two-digit day and the abbreviated month name,
        /// in the current culture.
        /// </summary>
        public string LocalizedDate => DateTime.Now.ToString("ddd dd MMM");

        public int KeyBoardHeight => SettingsService.SalesOrderKeyBoardHeight;

        public bool IsSwitchProductPageVisible => SettingsService.IsSwitchProductPageVisible;

        public bool IsCommandEnabled
        {
            get { return _IsCommandEnabled; }
            set { SetProperty(ref _IsCommandEnabled, value); }
        }

        public bool IsOptionsVisible
        {
            get { return _IsOptionsVisible; }
            set { SetProperty(ref _IsOptionsVisible, value); }
        }

        public bool IsMaxVisibility
        {
            get { return _IsMaxVisibility; }
            set
            {
                SetProperty(ref _IsMaxVisibility, value);
                // Kept in the wrapper so ShowSalesOrder can restore the flag when the order is
                // taken again.
                if (OpSalesOrder != null)
                    OpSalesOrder.IsMaxVisibility = value;
            }
        }

        public ProductPageHolder ProductPageHolder
        {
            get { return _ProductPageHolder; }
            set { SetProperty(ref _ProductPageHolder, value); }
        }

        /// <summary>
        /// Visible pages of the current keyboard (Standard or one of the alternates).
        /// </summary>
        public ObservableCollection<ProductPage> ProductPages
        {
            get { return _ProductPages; }
            set { SetProperty(ref _ProductPages, value); }
        }

        public EProductPageType CurrentProductPageType
        {
            get { return _CurrentProductPageType; }
            set
            {
                // No equality check here, unlike SetProperty, so choosing the current keyboard
                // still resets it to its first page.
                _CurrentProductPageType = value;
                OnPropertyChanged(nameof(CurrentProductPageType));
                ProductPages = new ObservableCollection<ProductPage>(ASProductPageManager.GetProductPages(value, true));
                // Null when the keyboard has no pages; the CurrentProductPage setter handles that
                // case.
                CurrentProductPage = ProductPages.FirstOrDefault();
            }
        }

        public ProductPage CurrentProductPage
        {
            get { return _CurrentProductPage; }
            set
            {
                SetProperty(ref _CurrentProductPage, value);
                // The holder shows whatever page is set. A null page also makes it dispatch its
                // items, and every change refreshes the stock figures.
                ProductPageHolder.ProductPage = value;
                if (value == null)
                    ProductPageHolder.DispatchProductItems();
                ProductPageHolder.RefreshStockProperties();
            }
        }

        public int CurrentPriceType
        {
            get { return _CurrentPriceType; }
            set
            {
                _CurrentPriceType = value;
                // Pushed into the holder so the tiles show prices of this type.
                ProductPageHolder.CurrentPriceType = _CurrentPriceType;
                OnPropertyChanged(nameof(CurrentPriceType));
            }
        }

        public ObservableCollection<SalesOrderItem> SalesOrderDetails
        {
            get { return _SalesOrderDetails; }
            set
            {
                SetProperty(ref _SalesOrderDetails, value);
                // The footer depends on the row count, so it is notified with every new row list.
                OnPropertyChanged(nameof(FooterViewIsVisible));
            }
        }

        /// <summary>
        /// The footer (hint to tap a product) shows while the order has no line.
        /// </summary>
        public bool FooterViewIsVisible => SalesOrder != null && (SalesOrderDetails == null || SalesOrderDetails.Count == 0);

        public SalesOrderItem SelectedSalesOrderItem
        {
            get { return _SelectedSalesOrderItem; }
            set { SetProperty(ref _SelectedSalesOrderItem, value); }
        }

        #endregion

        #region Lines

        /// <summary>
        /// Rebuilds the rows from the order, then reselects the row of the given line (or the row at
        /// the old position).
        /// </summary>
        private async void RefreshSalesOrderItems(Guid? selectedItemId = null)
        {
            if (SalesOrder == null)
                return;
            // The old position is remembered because the rebuilt list holds new row objects, so
            // the old selection cannot be found in it.
            int lastIndex = SalesOrderDetails != null && SelectedSalesOrderItem != null ? SalesOrderDetails.IndexOf(SelectedSalesOrderItem) : -1;
            // Rows are rebuilt from the whole order, grouped by levels, on every change.
            SalesOrderDetails = await ASSalesOrderDetailManager.GetSalesOrderItemsByLevels(SalesOrder);
            SelectedSalesOrderItem = null;
            if (selectedItemId != null)
                SelectedSalesOrderItem = SalesOrderDetails.LastOrDefault(it => it.GetItemId() == selectedItemId);
            else if (lastIndex >= 0 && SalesOrderDetails.Count > 0)
                SelectedSalesOrderItem = SalesOrderDetails[Math.Min(lastIndex, SalesOrderDetails.Count - 1)];
            // Line quantities may have changed, so the stock figures shown on the tiles are
            // refreshed.
            ProductPageHolder.RefreshStockProperties();
        }

        SalesOrderDetail GetLastSalesOrderDetailFromSelectedItem(SalesOrderItem item)
        {
            // An item that is null or not in the list gives -1, so the loop does not run and null
            // is returned.
            int index = item != null && SalesOrderDetails != null ? SalesOrderDetails.IndexOf(item) : -1;
            // Walks up from the row itself to the nearest line or detail-item row. For example, an
            // adjective row at index 6 under a line at index 4 returns that line's detail.
            for (int i = index; i >= 0; i--)
            {
                if (SalesOrderDetails[i].IsSalesOrderLine)
                    return SalesOrderDetails[i].SalesOrderLine.OriginalSalesOrderDetail;
                else if (SalesOrderDetails[i].IsSalesOrderDetailItem)
                    return SalesOrderDetails[i].SalesOrderDetailItem.OriginalSalesOrderDetail;
            }
            return null;
        }

        /// <summary>
        /// New products go to the level found here. With no selection this is 0; on a level row it
        /// is that level; otherwise it is the level of the nearest line above.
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
                    SalesOrderDetail mySalesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(SelectedSalesOrderItem);
                    if (mySalesOrderDetail != null)
                        level = mySalesOrderDetail.Level;
                    else
                        level = SalesOrder.LevelCount;
                }
            }
            return level;
        }

        private static bool IsNew(SalesOrderItem item)
        {
            // A row with no status counts as new, as well as one with the New status.
            return item != null && (item.Status == null || item.Status == ESalesStatus.New);
        }

        #endregion

        #region Add a product

        /// <summary>
        /// Adds the tapped product as a root line at the current level, then opens what the product
        /// requires: its set, its composition, its side dishes or its comments.
        /// </summary>
        public ICommand ProductItemHolderSelectedCommand
        {
            get => new Command<ProductItemHolder>(async (productItemHolder) =>
            {
                // A tile linked to another page shows that page.
                if (productItemHolder?.ProductItem?.LinkedProductPageId != null)
                {
                    // An unknown page id leaves the current page in place.
                    CurrentProductPage = ASProductPageManager.GetProductPage(productItemHolder.ProductItem.LinkedProductPageId.Value) ?? CurrentProductPage;
                    return;
                }
                if (SalesOrder == null || !IsCommandEnabled || productItemHolder?.ProductItem?.ProductId == null)
                    return;
                // Read-only orders refuse every addition with a notification.
                if (OpSalesOrder.IsReadMode)
                {
                    await DialogService.ShowNotificationAsync("Commande en lecture seule");
                    return;
                }
                Product product = ASProductManager.GetProductById(productItemHolder.ProductItem.ProductId.Value);
                if (product == null)
                {
                    await DialogService.ShowAlertAsync("Veuillez recharger la programmation", "Produit inexistant", "Fermer");
                    return;
                }
                decimal? remainingQty = productItemHolder.ProductItem.RemainingQty;
                int? outOfStockAction = productItemHolder.ProductItem.OutOfStockAction;
                // Sale is blocked only when every condition holds: a known remaining quantity, a
                // stock-bound product, the NoSold action and less than one unit left. For example,
                // 0.5 remaining is blocked.
                if (remainingQty != null && product.IsStockBinding && outOfStockAction != null && outOfStockAction == OutOfStockActionObject.NoSold.Code && remainingQty < 1)
                {
                    await DialogService.ShowAlertAsync("Qté en stock insuffisante pour commander", null, "Fermer");
                    return;
                }

                // The level is taken before the workflow starts, so the selection changing
                // meanwhile does not move the product.
                int level = GetCurrentSalesOrderDetailLevel();
                IsCommandEnabled = false;
                var vm = new _SalesOrderDetailAddViewModel(SalesOrder, product, null, 1, CurrentPriceType, productItemHolder.UnitPrice, level, null);
                vm.RunWorkFlow(async (bool result, AddingSalesOrderDetailInfo addingSalesOrderDetailInfo) =>
                {
                    // Re-enabled on every outcome of the workflow, including failure.
                    IsCommandEnabled = true;
                    if (!result)
                    {
                        // A refused workflow stays silent unless it is flagged in error with a
                        // message.
                        if (addingSalesOrderDetailInfo != null && addingSalesOrderDetailInfo.IsInError && !string.IsNullOrEmpty(addingSalesOrderDetailInfo.ErrorMessage))
                            await DialogService.ShowNotificationAsync(addingSalesOrderDetailInfo.ErrorMessage);
                        return;
                    }
                    // The product is added to the order only after the workflow has accepted it.
                    SalesOrderDetailResult sodResult = await ASSalesOrderDetailManager.GetTaskAddProductToSalesOrderAsync(SalesOrder, level, addingSalesOrderDetailInfo);
                    if (sodResult == null)
                    {
                        await DialogService.ShowNotificationAsync("L'ajout produit a échoué");
                        return;
                    }
                    SalesOrder = sodResult.SalesOrder;
                    // Queued on the main thread, because the next step may open dialogs.
                    Device.BeginInvokeOnMainThread(() => EditAddedSalesOrderDetail(sodResult.RootSalesOrderDetail, product));
                });
            });
        }

        /// <summary>
        /// Required comments come first, then the set, the composition or the side dishes.
        /// </summary>
        private void EditAddedSalesOrderDetail(SalesOrderDetail salesOrderDetail, Product product, bool withAdjectives = true)
        {
            // Runs in two passes for a product that needs comments. EditAdjectives calls back here
            // with withAdjectives false, and the second pass opens, in that order, the first of
            // set, composition or side dish that the product requires.
            if (withAdjectives && (product.IsAdjectiveRequired || product.IsAdjective2Required))
                EditAdjectives(salesOrderDetail, product, false);
            else if (product.IsSetRequired)
                EditSet(salesOrderDetail, product);
            else if (product.IsCompositionRequired)
                EditComposition(salesOrderDetail, product);
            else if (product.IsSideDishRequired)
                EditSideDish(salesOrderDetail, product);
            else
                RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
        }

        /// <summary>
        /// In auto set selection mode the order's sets are filled together (set list); otherwise
        /// this line's set alone.
        /// </summary>
        private async void EditSet(SalesOrderDetail salesOrderDetail, Product product)
        {
            // In auto set selection mode a list dialog handles the order's sets together;
            // otherwise a dialog for this line alone opens.
            if (SalesOrderSPSetWithListViewModel.GetSetMode() == ESetMode.AutoSetSelection)
            {
                await NavigationService.ShowDialogAsync<SalesOrderSPSetWithListViewModel>(new SalesOrderSPSetWithListDialogConfig
                {
                    SalesOrder = SalesOrder,
                    ParentSalesOrderDetail = salesOrderDetail,
                    Product = product
                },
                async (dialogResult, vm) =>
                {
                    await NavigationService.CloseDialogAsync(true);
                    // Both set dialogs end by rebuilding the rows with the added line selected.
                    RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
                }, true);
                return;
            }
            await NavigationService.ShowDialogAsync<SalesOrderSPSetViewModel>(new SalesOrderSPSetDialogConfig
            {
                SalesOrder = SalesOrder,
                ParentSalesOrderDetail = salesOrderDetail,
                Product = product
            },
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(true);
                RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
            }, true);
        }

        private async void EditComposition(SalesOrderDetail salesOrderDetail, Product product)
        {
            ProductPage compoProductPage = ASProductPageManager.GetCompoProductPage(product);
            ProductSetPage productSetPage = ASProductPageManager.GetCompoProductSetPage(product);
            // Both the composition page and its set page are needed. Without them the line stays
            // as added, and the rows are refreshed with it selected.
            if (compoProductPage == null || productSetPage == null)
            {
                await DialogService.ShowToastAsync("Il n'existe de composition pour cet article", 1);
                RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
                return;
            }
            await NavigationService.ShowDialogAsync<SalesOrderCompoViewModel>(new SalesOrderCompoDialogConfig
            {
                SalesOrder = SalesOrder,
                ParentSalesOrderDetail = salesOrderDetail,
                RootSalesOrderDetail = ASSalesOrderDetailManager.GetRootSalesOrderDetail(SalesOrder, salesOrderDetail),
                ProductPage = compoProductPage,
                ProductSetPage = productSetPage
            },
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(true);
                RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
            }, true);
        }

        private async void EditSideDish(SalesOrderDetail salesOrderDetail, Product product)
        {
            ProductPage productPage = ASProductPageManager.GetExtraProductPage(product);
            if (productPage == null)
                await DialogService.ShowToastAsync("Il n'existe de supplément pour cet article", 1);
            // The side-dish dialog receives the edited line and its root line, found from the
            // order.
            await NavigationService.ShowDialogAsync<SalesOrderSideDishDialogViewModel>(new SalesOrderSideDishDialogConfig
            {
                SalesOrder = SalesOrder,
                ParentSalesOrderDetail = salesOrderDetail,
                RootSalesOrderDetail = ASSalesOrderDetailManager.GetRootSalesOrderDetail(SalesOrder, salesOrderDetail),
                ProductPage = productPage
            },
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(true);
                RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
            }, true);
        }

        /// <summary>
        /// Required comments use the product's required categories (free mode when the list ends
        /// with a comma), then the added line goes on with what else it requires; editing a line
        /// offers all its categories in free mode.
        /// </summary>
        private async void EditAdjectives(SalesOrderDetail salesOrderDetail, Product product, bool isEdit)
        {
            await NavigationService.ShowDialogAsync<SalesOrderAdjectiveDialogViewModel>(new SalesOrderAdjectiveDialogConfig
            {
                SalesOrder = SalesOrder,
                IsFreeMode = isEdit || (!string.IsNullOrEmpty(product.AdjectiveCategory) && product.AdjectiveCategory.EndsWith(",")),
                SalesOrderDetails = new List<SalesOrderDetail> { salesOrderDetail },
                AdjectiveCategories = isEdit ? ASAdjectiveManager.GetProductAdjectiveCategories(product, true, true) : ASAdjectiveManager.GetRequiredAdjectiveCategories(product.ProductId)
            },
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(true);
                // After an edit the rows are refreshed. After an add, the line goes on to the
                // second pass of EditAddedSalesOrderDetail.
                if (isEdit)
                    RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
                else
                    EditAddedSalesOrderDetail(salesOrderDetail, product, false);
            }, true);
        }

        #endregion

        #region Product keyboard

        public ICommand ProductPageTouchedCommand
        {
            get => new Command<ProductPage>((productPage) =>
            {
                // A null page is ignored, so the current page stays.
                if (productPage != null)
                    CurrentProductPage = productPage;
            });
        }

        public ICommand UpPageCommand
        {
            get => new Command(() =>
            {
                // The holder reports whether another page exists, so the index never leaves its
                // range.
                if (ProductPageHolder.HasUpPage)
                    ProductPageHolder.CurrentPageIndex--;
            });
        }

        public ICommand DownPageCommand
        {
            get => new Command(() =>
            {
                if (ProductPageHolder.HasDownPage)
                    ProductPageHolder.CurrentPageIndex++;
            });
        }

        /// <summary>
        /// Switches to the previous keyboard (Standard, Alternate1..20) that has visible pages.
        /// </summary>
        public ICommand LeftProductPageCommand
        {
            get => new Command(() => SwitchProductPageType(ASProductPageManager.GetPreviousStandardProductPage));
        }

        public ICommand RightProductPageCommand
        {
            get => new Command(() => SwitchProductPageType(ASProductPageManager.GetNextStandardProductPage));
        }

        private void SwitchProductPageType(Func<EProductPageType, EProductPageType> step)
        {
            EProductPageType productPageType = step(CurrentProductPageType);
            // 21 keyboards at most: the loop ends on the current one when no other has pages.
            while (productPageType != CurrentProductPageType && !ASProductPageManager.GetProductPages(productPageType, true).Any())
                productPageType = step(productPageType);
            // The setter is skipped when no other keyboard has pages; calling it would reset the
            // current keyboard to its first page.
            if (productPageType != CurrentProductPageType)
                CurrentProductPageType = productPageType;
        }

        public ICommand ToggleMaxVisibilityCommand
        {
            get => new Command(() =>
            {
                // The setter also stores the flag in OpSalesOrder.
                IsMaxVisibility = !IsMaxVisibility;
            });
        }

        #endregion

        #region Order header

        /// <summary>
        /// Opens or closes the options panel (also closed by a tap beside it).
        /// </summary>
        public ICommand OptionsCommand
        {
            get => new Command(() =>
            {
                IsOptionsVisible = !IsOptionsVisible;
            });
        }

        public ICommand SelectGuestCountCommand
        {
            get => new Command(async () =>
            {
                if (SalesOrder == null)
                    return;
                // Opens with the current guest count as the starting value.
                await NavigationService.ShowNumberDialogAsync("COUVERTS", "Entrer le nombre de couverts", SalesOrder.GuestCount, async (dialogResult, guestCount) =>
                {
                    await NavigationService.CloseDialogAsync(true);
                    // A null dialog result counts as cancelled.
                    if (dialogResult.GetValueOrDefault())
                    {
                        SalesOrder.GuestCount = guestCount;
                        // The title is refreshed by hand, because changing GuestCount does not go
                        // through the SalesOrder setter.
                        Title = SalesOrder.NameGuestCountString;
                    }
                }, true);
            });
        }

        public ICommand SelectInformationCommand
        {
            get => new Command(async () =>
            {
                if (SalesOrder == null)
                    return;
                await NavigationService.ShowTextInputDialogAsync("INFORMATION", "Entrer l'information de la commande", SalesOrder.Information, async (dialogResult, information) =>
                {
                    await NavigationService.CloseDialogAsync(true);
                    // Information accepts an empty value, so it can be cleared; the name command
                    // below refuses an empty one.
                    if (dialogResult.GetValueOrDefault())
                        SalesOrder.Information = information;
                }, true, false);
            });
        }

        public ICommand SelectSalesOrderNameCommand
        {
            get => new Command(async () =>
            {
                if (SalesOrder == null)
                    return;
                await NavigationService.ShowTextInputDialogAsync("NOM", "Entrer le nom de la commande", SalesOrder.Name, async (dialogResult, name) =>
                {
                    await NavigationService.CloseDialogAsync(true);
                    if (dialogResult.GetValueOrDefault() && !string.IsNullOrEmpty(name))
                    {
                        SalesOrder.Name = name;
                        Title = SalesOrder.NameGuestCountString;
                    }
                }, true, false);
            });
        }

        /// <summary>
        /// Steps the keyboard price type: standard (0), SUPPL (1), COMPO (2), then standard again.
        /// </summary>
        public ICommand ChangePriceTypeCommand
        {
            get => new Command<int>((priceType) =>
            {
                // The parameter is the current price type. With COMPO.Id at 2, 0 gives 1, 1 gives
                // 2, and 2 wraps to 0.
                CurrentPriceType = (priceType + 1) % (PriceTypeMode.COMPO.Id + 1);
            });
        }

        #endregion

        #region Edit a line

        public ICommand ChangeQtySalesOrderDetailCommand
        {
            get => new Command<SalesOrderItem>(async (item) =>
            {
                // Only line and detail-item rows have a quantity. Other rows, or no row, show a
                // toast.
                SalesOrderDetail salesOrderDetail = item != null && (item.IsSalesOrderLine || item.IsSalesOrderDetailItem) ? GetLastSalesOrderDetailFromSelectedItem(item) : null;
                if (salesOrderDetail == null)
                {
                    await DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                    return;
                }
                // Opens with the line's current quantity as the starting value.
                await NavigationService.ShowNumberDialogAsync("CHANGEMENT DE QUANTITE", "Entrer la nouvelle quantité pour " + salesOrderDetail.Name, salesOrderDetail.Qty, async (dialogResult, newQty) =>
                {
                    await NavigationService.CloseDialogAsync(true);
                    if (dialogResult.GetValueOrDefault())
                        CheckChangeQtySalesOrderDetail(salesOrderDetail, newQty);
                }, true);
            });
        }

        /// <summary>
        /// Decrements a line by one unit; level, adjective and offer rows are removed.
        /// </summary>
        public ICommand RemoveSalesOrderDetailCommand
        {
            get => new Command<SalesOrderItem>((item) => RemoveSalesOrderItem(item, true));
        }

        /// <summary>
        /// Removes a whole row.
        /// </summary>
        public ICommand DeleteSalesOrderDetailCommand
        {
            get => new Command<SalesOrderItem>((item) => RemoveSalesOrderItem(item, false));
        }

        private async void RemoveSalesOrderItem(SalesOrderItem item, bool oneOnly)
        {
            if (item == null || SalesOrderDetails == null)
                return;
            if (item.IsSalesOrderLine || item.IsSalesOrderDetailItem)
            {
                SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                // One-by-one removal floors at zero, so 3 gives 2 and 1 gives 0. A whole-row
                // delete always asks for 0.
                double qty = oneOnly ? Math.Max(salesOrderDetail.Qty - 1, 0) : 0;
                CheckChangeQtySalesOrderDetail(salesOrderDetail, qty);
            }
            else if (!IsNew(item))
            {
                await DialogService.ShowToastAsync("Impossible pour cet élement", 1);
            }
            else if (item.IsSalesOrderDetailLevel)
            {
                // The level removal returns the updated order, which the setter copies into
                // OpSalesOrder.
                SalesOrder = ASSalesOrderDetailManager.RemoveLevel(SalesOrder, item.SalesOrderDetailLevel.Level);
                RefreshSalesOrderItems();
            }
            else if (item.IsSalesOrderDetailAdjective || item.IsSalesOrderDetailSpecialOffer)
            {
                SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                if (salesOrderDetail == null)
                    return;
                SalesOrderDetailResult res;
                if (item.IsSalesOrderDetailAdjective)
                {
                    SalesOrderDetail parentSalesOrderDetail = null;
                    // Removing an adjective also needs the line's parent, looked up only when the
                    // line has one.
                    if (salesOrderDetail.ParentSalesOrderDetailId.HasValue)
                        parentSalesOrderDetail = ASSalesOrderDetailManager.FindSalesOrderDetail(SalesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
                    res = ASSalesOrderDetailManager.RemoveAdjective(SalesOrder, salesOrderDetail, item.SalesOrderDetailAdjective, parentSalesOrderDetail);
                }
                else
                {
                    // A special offer is removed by setting a zero percentage discount on the
                    // line.
                    res = ASSalesOrderDetailManager.SetSalesOrderDetailDiscount(0, ESpecialOfferType.ESOT_PERCENTAGE, salesOrderDetail, SalesOrder);
                }
                SalesOrder = res.SalesOrder;
                RefreshSalesOrderItems();
            }
        }

        /// <summary>
        /// Package element lines cannot be changed alone; the others go through the quantity
        /// workflow (stock, cancel code, preparation).
        /// </summary>
        private async void CheckChangeQtySalesOrderDetail(SalesOrderDetail salesOrderDetail, double qty)
        {
            // Package element lines refuse any change of quantity.
            if (salesOrderDetail.HasPackageElementDetailFlag)
            {
                await DialogService.ShowNotificationAsync("Cet article ne peut être supprimé seul");
                return;
            }
            // The workflow applies the checks and the change; its callback receives the result.
            var vm = new _ChangeQtySalesOrderDetailViewModel(SalesOrder, salesOrderDetail, qty);
            vm.RunWorkFlow((bool runResult, ChangeQtySalesOrderDetailResult result) =>
            {
                // A null result leaves the order and the rows unchanged. A result with no
                // SalesOrder only refreshes the rows.
                if (result != null)
                {
                    if (result.SalesOrder != null)
                        SalesOrder = result.SalesOrder;
                    RefreshSalesOrderItems();
                }
            });
        }

        public ICommand EditSideDishSalesOrderDetailCommand
        {
            get => new Command<SalesOrderItem>(async (item) =>
            {
                // Side dishes and comments can only be edited on rows whose status is New.
                SalesOrderDetail salesOrderDetail = item?.Status == ESalesStatus.New ? GetLastSalesOrderDetailFromSelectedItem(item) : null;
                if (salesOrderDetail == null)
                {
                    await DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                    return;
                }
                EditSideDish(salesOrderDetail, ASProductManager.GetProductById(salesOrderDetail.ProductId));
            });
        }

        public ICommand EditAdjectivesCommand
        {
            get => new Command<SalesOrderItem>(async (item) =>
            {
                SalesOrderDetail salesOrderDetail = item?.Status == ESalesStatus.New ? GetLastSalesOrderDetailFromSelectedItem(item) : null;
                if (salesOrderDetail == null)
                {
                    await DialogService.ShowToastAsync("Impossible pour cet élement", 1);
                    return;
                }
                EditAdjectives(salesOrderDetail, ASProductManager.GetProductById(salesOrderDetail.ProductId), true);
            });
        }

        #endregion

        #region Courses

        /// <summary>
        /// Adds a course level after the selected row's line (or after the last line with no selection; with no line, nothing).
        /// </summary>
        public ICommand AddLevelCommand
        {
            get => new Command<SalesOrderItem>((item) =>
            {
                // With no row given, the last row is used; with no rows, nothing is added.
                SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item ?? SalesOrderDetails?.LastOrDefault());
                if (SalesOrder == null || salesOrderDetail == null)
                    return;
                // The new level comes after the line of that row.
                SalesOrder = ASSalesOrderDetailManager.AddLevel(SalesOrder, salesOrderDetail);
                RefreshSalesOrderItems();
            });
        }

        public ICommand MoveToNextLevelCommand
        {
            get => new Command<SalesOrderItem>((item) =>
            {
                // Only line rows can change level.
                if (item == null || !item.IsSalesOrderLine)
                    return;
                SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                SalesOrder = ASSalesOrderDetailManager.MoveToNextLevel(SalesOrder, salesOrderDetail);
                RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
            });
        }

        public ICommand MoveToPreviousLevelCommand
        {
            get => new Command<SalesOrderItem>(async (item) =>
            {
                if (item == null || !item.IsSalesOrderLine)
                    return;
                SalesOrderDetail salesOrderDetail = item.SalesOrderLine.OriginalSalesOrderDetail;
                // Level 0 is the top, so the line cannot move up.
                if (salesOrderDetail.Level == 0)
                    return;
                // A line whose send is requested cannot move from level 1 up to level 0.
                if (salesOrderDetail.SendStatus == (int)ESendStatus.Requested && salesOrderDetail.Level == 1)
                {
                    await DialogService.ShowNotificationAsync("Un article envoyé ne peut pas remonter au niveau direct");
                    return;
                }
                SalesOrder = ASSalesOrderDetailManager.MoveToPreviousLevel(SalesOrder, salesOrderDetail);
                RefreshSalesOrderItems(salesOrderDetail.SalesOrderDetailId);
            });
        }

        #endregion

        #region Send

        /// <summary>
        /// Sends the order to preparation and leaves it.
        /// </summary>
        public ICommand SalesOrderSendCommand
        {
            get => new Command(async () => await SendAsync(true, null, false, null, true));
        }

        /// <summary>
        /// Sends the order to preparation and keeps it open.
        /// </summary>
        public ICommand SalesOrderSendAndContinueCommand
        {
            get => new Command(async () => await SendAsync(true, null, false, null, false));
        }

        /// <summary>
        /// "Reclamer": asks preparation for the level of the swiped line; the order stays open.
        /// </summary>
        public ICommand SalesOrderDetailSendAndContinueCommand
        {
            get => new Command<SalesOrderItem>(async (item) =>
            {
                SalesOrderDetail salesOrderDetail = GetLastSalesOrderDetailFromSelectedItem(item);
                // The level comes from a level row itself, or from the line nearest above any
                // other row.
                int? level = item != null && item.IsSalesOrderDetailLevel ? item.SalesOrderDetailLevel.Level : salesOrderDetail?.Level;
                if (level == null)
                    return;
                // Only this level is requested, and the order stays open.
                await SendAsync(true, level, false, null, false);
            });
        }

        /// <summary>
        /// Saves the order on the server without sending it to preparation, and leaves it.
        /// </summary>
        public ICommand SalesOrderHoldCommand
        {
            get => new Command(async () => await SendAsync(false, null, false, null, true));
        }

        /// <summary>
        /// Saves the order and prints its note on the chosen printer, then leaves it.
        /// </summary>
        public ICommand SalesOrderPrintNoteCommand
        {
            get => new Command(() =>
            {
                if (SalesOrder == null)
                    return;
                // The printer is chosen first. The send starts only when the choice succeeds,
                // using the printer the workflow selected.
                var vm = new _SelectReceiptPrinterViewModel();
                vm.RunWorkFlow(async (result) =>
                {
                    if (result)
                        await SendAsync(false, null, true, vm.SharedPrinterId, true);
                });
            });
        }

        /// <summary>
        /// Leaves the order without saving it: the local changes are dropped and the server lock is
        /// released in the background.
        /// </summary>
        public ICommand Quit
        {
            get => new Command(async () =>
            {
                if (SalesOrder == null)
                    return;
                // Only a confirmed abandon drops the changes.
                if (!await DialogService.ShowConfirmAsync("Abandonner les modifications de " + SalesOrder.DisplayName + " ?", "Confirmation", "Oui", "Non"))
                    return;
                // Awaited, so the page moves on only after the local order has been dropped.
                await new _BGAbortLocalSalesOrderViewModel(SalesOrder, this).RunAsync();
                CloseSalesOrder();
            });
        }

        private async Task SendAsync(bool sendToPreparation, int? levelToRequest, bool printNote, string sharedPrinterId, bool close)
        {
            // IsBusy stops a second send from starting while one is running.
            if (OpSalesOrder == null || IsBusy)
                return;
            IsBusy = true;
            try
            {
                var vm = new _SendSyncSalesOrderToServerViewModel(OpSalesOrder, OpSalesOrder.MergeMode, sendToPreparation, levelToRequest, printNote, sharedPrinterId, this);
                // Anything but true keeps the order open and unchanged on this page.
                bool? result = await vm.RunAsync();
                if (result != true)
                    return;
            }
            finally
            {
                // Runs before SentStep, so IsBusy is already cleared on the home page or on the
                // reopened order.
                IsBusy = false;
            }
            SentStep(close);
        }

        /// <summary>
        /// The order is on the server: it is left, or kept open as an order the server knows.
        /// </summary>
        private void SentStep(bool close)
        {
            if (close)
            {
                CloseSalesOrder();
            }
            else
            {
                // A direct post drops the order from the offline cache; it is taken back, now as an
                // order the server knows.
                Appx.Op.SalesOrders.Refresh(OpSalesOrder.SalesOrder.SalesOrderId, OpSalesOrder);
                // Set to Merge after the first send, so the next send treats the order as one the
                // server already has.
                OpSalesOrder.MergeMode = EMergeMode.Merge;
                // Reassigned so the title and IsLIM follow the refreshed order before the rows are
                // rebuilt.
                SalesOrder = OpSalesOrder.SalesOrder;
                RefreshSalesOrderItems();
            }
        }

        #endregion
    }
}
