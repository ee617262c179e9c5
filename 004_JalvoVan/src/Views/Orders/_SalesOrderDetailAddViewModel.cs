/*
 * Prepares a new sales-order line for a caller. It fills an AddingSalesOrderDetailInfo from the
 * constructor arguments and refuses inactive products and gift-line products. It then asks for a
 * product configuration or a variant when the product needs one, and optionally for a unit price
 * and a quantity. The same info object is mutated throughout and is handed back through
 * callback(success, info) on every outcome, so the caller can read IsInError and ErrorMessage
 * after a refusal. The SelectAdjective steps only pass control along to the price step.
 */
using System;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Views.Orders
{
    public class _SalesOrderDetailAddViewModel : ViewModelBase
    {
        #region Initialization

        public _SalesOrderDetailAddViewModel(SalesOrder salesOrder, Product product, Guid? productConfigurationId, double qty, int priceType, decimal unitPrice, int salesOrderDetailLevel, string guestName)
        {
            SalesOrder = salesOrder;
            SalesOrderDetailLevel = salesOrderDetailLevel;

            AddingSalesOrderDetailInfo = new AddingSalesOrderDetailInfo();
            AddingSalesOrderDetailInfo.Product = product;
            AddingSalesOrderDetailInfo.PriceType = priceType;
            AddingSalesOrderDetailInfo.ProductConfigurationId = productConfigurationId;
            AddingSalesOrderDetailInfo.Qty = qty;            
            AddingSalesOrderDetailInfo.UnitPrice = unitPrice;
            AddingSalesOrderDetailInfo.GuestName = guestName;
        }

        #endregion

        #region Properties

        public AddingSalesOrderDetailInfo AddingSalesOrderDetailInfo { get; set; }
        private SalesOrder SalesOrder { get; set; }
        private int SalesOrderDetailLevel { get; set; }
        
        #endregion

        #region Workflow

        public void RunWorkFlow(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            // Checks run in this order and only the first match applies: inactive, gift line,
            // configurable without a configuration, then required variant with a group name.
            if (!AddingSalesOrderDetailInfo.Product.IsActive)
            {
                AddingSalesOrderDetailInfo.IsInError = true;
                AddingSalesOrderDetailInfo.ErrorMessage = $"LE PRODUIT N'EST PAS EN VENTE";
                CancelStep(callback);
            }
            else if (AddingSalesOrderDetailInfo.Product.ProductType == EProductType.GiftLine)
            {
                AddingSalesOrderDetailInfo.IsInError = true;
                AddingSalesOrderDetailInfo.ErrorMessage = $"LES CARTES CADEAUX NE SONT PAS PRISES EN CHARGE PAR CARRE PAD";
                CancelStep(callback);
            }

            else if (AddingSalesOrderDetailInfo.Product.IsConfigurable && AddingSalesOrderDetailInfo.ProductConfigurationId == null)
            {
                NavigationService.ShowDialogAsync<ProductConfigurationListDialogViewModel>(new ProductConfigurationListDialogConfig { Product = AddingSalesOrderDetailInfo.Product },
                    (dialogResult, vm) =>
                    {
                        NavigationService.CloseDialogAsync(false);
                        // A null result, false, or no selected line all cancel the workflow
                        // without setting the error fields.
                        if (dialogResult == true && vm.SelectedProductConfigurationLine != null)
                        {
                            AddingSalesOrderDetailInfo.ProductConfigurationId = vm.SelectedProductConfigurationLine.ProductConfigurationId;
                            // The final configuration price is preferred; when it is null the
                            // line's standard unit sell price is used.
                            AddingSalesOrderDetailInfo.UnitPrice = vm.SelectedProductConfigurationLine.FinalProductConfigurationStandardUnitSellPrice ?? vm.SelectedProductConfigurationLine.StandardUnitSellPrice;
                            SelectAdjective1(callback);
                        }
                        else
                        {
                            CancelStep(callback);
                        }
                    });
            }
            else if (AddingSalesOrderDetailInfo.Product.IsConfigurationRequired && !string.IsNullOrEmpty(AddingSalesOrderDetailInfo.Product.ConfigurationGroupName))
            {
                NavigationService.ShowDialogAsync<ProductListDialogViewModel>(new ProductListDialogConfig { Title = "Choisir une déclinaison", GroupName = AddingSalesOrderDetailInfo.Product.ConfigurationGroupName, PriceType = AddingSalesOrderDetailInfo.PriceType },
                    (dialogResult, vm) =>
                    {
                        NavigationService.CloseDialogAsync(false);
                        if (dialogResult == true && vm.SelectedProductLine != null)
                        {
                            // The product is replaced by the chosen variant, so the later
                            // IsPriceRequired and IsReadBalanceRequired checks read the variant's
                            // flags.
                            AddingSalesOrderDetailInfo.Product = Models.ASProductManager.GetProductById(vm.SelectedProductLine.ProductId);
                            AddingSalesOrderDetailInfo.UnitPrice = vm.SelectedProductLine.StandardUnitSellPrice;
                            SelectAdjective1(callback);
                        }
                        else
                        {
                            CancelStep(callback);
                        }
                    });
            }
            else
            {
                SelectAdjective1(callback);
            }
        }

        private void CancelStep(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            // Cancelling still hands back the info, carrying any product, price or configuration
            // already chosen.
            callback(false, AddingSalesOrderDetailInfo);
        }

        private void FinalStep(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            callback(true, AddingSalesOrderDetailInfo);
        }

        private void SelectAdjective1(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            SelectAdjective2(callback);
        }

        private void SelectAdjective2(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            SelectAdjective3(callback);
        }

        private void SelectAdjective3(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            SelectUnitPrice(callback);
        }

        private void SelectUnitPrice(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            // Dismissing the price dialog keeps the current unit price and still continues to the
            // quantity step; it does not cancel the workflow.
            if (AddingSalesOrderDetailInfo.Product.IsPriceRequired)
            {
                NavigationService.ShowPriceDialogAsync(AddingSalesOrderDetailInfo.Product.Name, "Prix unitaire", AddingSalesOrderDetailInfo.UnitPrice,
                    async (dialogResult, value) =>
                    {
                        await NavigationService.CloseDialogAsync(true);
                        if (dialogResult == true)
                        {
                            AddingSalesOrderDetailInfo.UnitPrice = value;
                            SelectQty(callback);                            
                        }
                        else
                        {
                            SelectQty(callback);
                        }
                    });
            }
            else
            {
                SelectQty(callback);
            }
        }

        private void SelectQty(Action<bool, AddingSalesOrderDetailInfo> callback)
        {
            if (AddingSalesOrderDetailInfo.Product.IsReadBalanceRequired)
            {
                // The quantity is asked through the price dialog, seeded with the current Qty.
                NavigationService.ShowPriceDialogAsync(AddingSalesOrderDetailInfo.Product.Name, "Quantité", AddingSalesOrderDetailInfo.Qty,
                    async (dialogResult, value) =>
                    {
                        await NavigationService.CloseDialogAsync(true);
                        if (dialogResult == true)
                        {
                            // The decimal from the dialog is cast to double, so an entry of 1.250
                            // becomes a Qty of 1.25.
                            AddingSalesOrderDetailInfo.Qty = (double)value;                            
                            FinalStep(callback);
                        }
                        else
                        {
                            // Dismissing the quantity dialog keeps the previous Qty and still
                            // reports success.
                            FinalStep(callback);
                        }
                    });
            }
            else
            {
                FinalStep(callback);
            }
        }

        #endregion
    }
}
