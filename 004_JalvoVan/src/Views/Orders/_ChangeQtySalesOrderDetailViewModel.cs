/*
 * Runs a chain of checks before changing the quantity of one sales order line, then applies the
 * change through ASSalesOrderDetailManager. RunWorkFlow starts CheckStockStep, which leads to
 * CheckStep, then CheckPreparingQtyStep, then ChangeQtyStep and FinalStep, and any step can
 * instead end in CancelStep. All steps read the order, line and target quantity fixed by the
 * constructor, and each hands the same callback forward. The caller learns the outcome only
 * through that callback: true with Result after the change, false after any cancel.
 */
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using System;
using Xamarin.Forms;

namespace JalvoVan.Views.Orders
{
    public class _ChangeQtySalesOrderDetailViewModel : ViewModelBase
    {
        /// <summary>
        /// qty is the new total quantity for the line, not a delta; later steps compare it with
        /// SalesOrderDetail.Qty to tell an increase from a decrease.
        /// </summary>
        public _ChangeQtySalesOrderDetailViewModel(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, double qty)
        {
            SalesOrder = salesOrder;
            SalesOrderDetail = salesOrderDetail;
            Qty = qty;
        }

        SalesOrderDetail SalesOrderDetail { get; set; }
        SalesOrder SalesOrder { get; set; }
        double Qty { get; set; }

        /// <summary>
        /// Only ChangeQtyStep assigns this, so a cancel from any earlier step passes the property's
        /// initial value to the callback.
        /// </summary>
        ChangeQtySalesOrderDetailResult Result { get; set; }

        /// <summary>
        /// Returns as soon as the first step reaches an await, because the steps are async void;
        /// completion is reported only by the callback.
        /// </summary>
        public void RunWorkFlow(Action<bool, ChangeQtySalesOrderDetailResult> callback)
        {
            CheckStockStep(callback);
        }

        /// <summary>
        /// Refuses an increase on a stock-bound line when the stock left is smaller than the added
        /// quantity and the product's out-of-stock action is NoSold; otherwise it moves on to
        /// CheckStep.
        /// </summary>
        async void CheckStockStep(Action<bool, ChangeQtySalesOrderDetailResult> callback)
        {
            if (SalesOrderDetail.IsStockBinding)
            {
                // Check if the adding qty of another SalesOrderDetail row is allowed on stock
                var addingQty = (decimal)(Qty - SalesOrderDetail.Qty);
                // Decreases and unchanged quantities cannot exceed stock, so only a positive
                // addingQty is checked.
                if (addingQty > decimal.Zero)
                {
                    if (SalesOrderDetail.ProductConfigurationId.HasValue)
                    {
                        // Lines with a configuration are checked against the configuration lines
                        // of the product, matched by ProductConfigurationId.
                        var productConfigurationLineResults = await ASSalesOrderManager.GetProductConfigurationLinesAsync(SalesOrderDetail.ProductId);
                        if (productConfigurationLineResults.ProductConfigurationLines != null)
                        {
                            decimal? qtyInStock = null;
                            decimal? pendingOrdersQty = null;
                            int? outOfStockAction = null;
                            decimal? remainingQty = null;
                            // The first matching line wins; if none matches, remainingQty stays
                            // null and the change is allowed.
                            foreach (var pl in productConfigurationLineResults.ProductConfigurationLines)
                            {
                                if (pl.ProductConfigurationId == SalesOrderDetail.ProductConfigurationId)
                                {
                                    // The in-memory new quantity for the same product and
                                    // configuration is added to the fetched pending orders figure
                                    // before the remaining stock is computed.
                                    decimal pendingCount = Convert.ToDecimal(ASSalesOrderDetailManager.GetNewQtyInMemory(SalesOrderDetail.ProductId, SalesOrderDetail.ProductConfigurationId));
                                    qtyInStock = pl.QtyInStock;
                                    pendingOrdersQty = pl.PendingOrdersQty + pendingCount;
                                    outOfStockAction = pl.OutOfStockAction;
                                    if (qtyInStock != null)
                                    {
                                        // For example, QtyInStock 10, PendingOrdersQty 6 and an
                                        // in-memory quantity of 1 give pendingOrdersQty 7 and
                                        // remainingQty 3.
                                        remainingQty = pendingOrdersQty == null ? qtyInStock.Value : (qtyInStock.Value - pendingOrdersQty.Value);
                                    }
                                    break;
                                }
                            }
                            // Can't sell that much, go out and cancel everything
                            if (remainingQty != null && outOfStockAction != null
                                && outOfStockAction == OutOfStockActionObject.NoSold.Code
                                && remainingQty < addingQty)
                            {
                                // Reached only when stock is known, the action is NoSold and the
                                // remainder is short; with remainingQty 3, adding 4 lands here
                                // while adding 3 passes.
                                CancelStep(callback, "Qté en stock insuffisante pour commander");
                            }
                            else
                            {
                                CheckStep(callback);
                            }
                        }
                        else
                        {
                            // A null line list means the stock could not be read, and the change
                            // is refused rather than allowed.
                            CancelStep(callback, "Stock inconnu, veuillez ré-essayer");
                        }
                    }
                    else
                    {
                        // Same check for lines without a configuration, matched on ProductId
                        // alone; the in-memory quantity is still looked up with the line's null
                        // configuration id.
                        var productLineResults = await ASSalesOrderManager.GetProductLinesAsync(SalesOrderDetail.ProductId);
                        if (productLineResults.ProductLines != null)
                        {
                            decimal? qtyInStock = null;
                            decimal? pendingOrdersQty = null;
                            int? outOfStockAction = null;
                            decimal? remainingQty = null;
                            foreach (var pl in productLineResults.ProductLines)
                            {
                                if (pl.ProductId == SalesOrderDetail.ProductId)
                                {
                                    decimal pendingCount = Convert.ToDecimal(ASSalesOrderDetailManager.GetNewQtyInMemory(SalesOrderDetail.ProductId, SalesOrderDetail.ProductConfigurationId));
                                    qtyInStock = pl.QtyInStock;
                                    pendingOrdersQty = pl.PendingOrdersQty + pendingCount;
                                    outOfStockAction = pl.OutOfStockAction;
                                    if (qtyInStock != null)
                                    {
                                        remainingQty = pendingOrdersQty == null ? qtyInStock.Value : (qtyInStock.Value-pendingOrdersQty.Value);
                                    }
                                    break;
                                }
                            }
                            // Can't sell that much, go out and cancel everything
                            if (remainingQty != null && outOfStockAction != null
                                && outOfStockAction == OutOfStockActionObject.NoSold.Code
                                && remainingQty < addingQty)
                            {
                                CancelStep(callback, "Qté en stock insuffisante pour commander");
                            }
                            else
                            {
                                CheckStep(callback);
                            }
                        }
                        else
                        {
                            CancelStep(callback, "Stock inconnu, veuillez ré-essayer");
                        }
                    }
                }
                else
                {
                    // A decrease or an unchanged quantity needs no stock check.
                    CheckStep(callback);
                }
            }
            else
            {
                // Lines that are not stock bound skip the stock check entirely.
                CheckStep(callback);
            }
        }

        /// <summary>
        /// Last step before success: it refuses lines in a special-offer set and otherwise asks the
        /// manager to apply the new quantity.
        /// </summary>
        async void ChangeQtyStep(Action<bool, ChangeQtySalesOrderDetailResult> callback)
        {
            // Cancel if it's a rule spectial offer in set
            var result = new ChangeQtySalesOrderDetailResult
            {
                SalesOrder = SalesOrder,
                RootSalesOrderDetail = SalesOrderDetail
            };
            // Special-offer sets are refused after the alert; CancelStep gets no message, so no
            // toast follows the alert.
            if (SalesOrderDetail.HasSpecialOfferSetFlag)
            {
                // Not allowed, VERY COMPLEX, STOP!
                await DialogService.ShowAlertAsync("Information", "Fonction non-gérée, vous pouvez supprimer la formule promo à partir de la caisse", "Ok");
                CancelStep(callback);
            }
            else
            {
                // The fourth argument is the negation of HasSPSetFlag; the returned result is what
                // FinalStep hands to the callback.
                Result = await ASSalesOrderDetailManager.ChangeQtySalesOrderDetailAsync(SalesOrder, SalesOrderDetail, Qty, !SalesOrderDetail.HasSPSetFlag);
                FinalStep(callback);
            }
        }

        /// <summary>
        /// For a decrease on a line whose status is past the default, blocks a second cancellation
        /// and may ask for a security code before going on to CheckPreparingQtyStep.
        /// </summary>
        async void CheckStep(Action<bool, ChangeQtySalesOrderDetailResult> callback)
        {
            bool isMinusOperation = SalesOrderDetail.Qty > Qty;
            // Increases, equal quantities and lines still at the default status skip both the
            // duplicate check and the code prompt.
            if (SalesOrderDetail.Status == default(ESalesStatus) || !isMinusOperation)
            {
                CheckPreparingQtyStep(callback);
                return;
            }

            // Check if the row is cancelled, and can not do a cancellation on the cancelled row with ANOTHER cancellation on a cancelled row
            var sods = await ASSalesOrderDetailManager.GetSalesOrderDetailsAsync(SalesOrder);
            // Looks through every line of the order for one whose CancelledSalesOrderDetailId
            // points at this line.
            Guid? originalCancelledSalesOrderDetailId = null;
            foreach (var sod in sods)
            {
                if (sod.CancelledSalesOrderDetailId == SalesOrderDetail.SalesOrderDetailId)
                {
                    originalCancelledSalesOrderDetailId = sod.CancelledSalesOrderDetailId;
                    break;
                }
            }
            // A match means a cancellation row already refers to this line, so a further decrease
            // is refused.
            if (originalCancelledSalesOrderDetailId != null)
            {
                CancelStep(callback, "Ligne d'annulation a déjà été ajoutée");
                return;
            }

            var security = ASPrimarySystemConfigurationStateManager.GetFunctionSecurityManager();
            // Despite its name, a true value here means a code is required: the option is on, the
            // user is not admin, and the change lowers the quantity of a line past the default
            // status.
            bool skip = security.Options.IsChangeQtySecured
                && !IsAdmin
                && isMinusOperation
                && SalesOrderDetail.Status > default(ESalesStatus);
            if (skip)
            {
                var check = security.Options.ChangeQtyCheckEnum;
                // Only these three modes prompt for a code; the accepted codes depend on the mode,
                // as the comment in the callback explains.
                if (check == ESecurityCodeCheck.ManagerPassword || check == ESecurityCodeCheck.CodeOfAllRoles || check == ESecurityCodeCheck.CodeOfSales)
                {
                    await NavigationService.ShowPassCodeDialogAsync(
                        "Sécurité",
                        "Entrer le code pour continuer\n" + check.GetDisplayName(),
                        "", async (securityResult, securityCode) =>
                    {
                        // The dialog is closed before the code is checked, so the next step or the
                        // toast runs with no dialog open.
                        await NavigationService.CloseDialogAsync(true);
                        if (securityResult == true)
                        {
                            // The admin code is accepted for every mode. The manager code is
                            // accepted for ManagerPassword and CodeOfAllRoles. The sales code is
                            // accepted for CodeOfAllRoles and CodeOfSales.
                            if (securityCode == security.Options.AdminCode
                                || ((check == ESecurityCodeCheck.ManagerPassword || check == ESecurityCodeCheck.CodeOfAllRoles) && securityCode == security.Options.ManagerCode)
                                || ((check == ESecurityCodeCheck.CodeOfAllRoles || check == ESecurityCodeCheck.CodeOfSales) && securityCode == security.Options.SalesCode))
                            {
                                CheckPreparingQtyStep(callback);
                            }
                            else
                            {
                                CancelStep(callback, "Code invalide");
                            }
                        }
                        else
                        {
                            // A dismissed prompt cancels without a toast.
                            CancelStep(callback);
                        }
                    });
                }
                else if (check == ESecurityCodeCheck.CarrePad || check == ESecurityCodeCheck.CarrePapillons || check == ESecurityCodeCheck.CarreInformation)
                {
                    // These modes refuse the decrease outright instead of prompting.
                    CancelStep(callback, "Impossible depuis Carré PAD");
                }
                else
                {
                    // Any other mode lets the change through without a code.
                    CheckPreparingQtyStep(callback);
                }
            }
            else
            {
                CheckPreparingQtyStep(callback);
            }
        }

        /// <summary>
        /// Mirrors CheckStep for lines already sent for preparation: it uses
        /// IsChangePreparingQtySecured and ChangePreparingQtyCheckEnum and asks for a code only
        /// when SendStatus is at least Requested.
        /// </summary>
        async void CheckPreparingQtyStep(Action<bool, ChangeQtySalesOrderDetailResult> callback)
        {
            bool isMinusOperation = SalesOrderDetail.Qty > Qty;
            // Same early exit as CheckStep: increases, equal quantities and default-status lines
            // go straight to ChangeQtyStep.
            if (SalesOrderDetail.Status == default(ESalesStatus) || !isMinusOperation)
            {
                ChangeQtyStep(callback);
                return;
            }

            var security = ASPrimarySystemConfigurationStateManager.GetFunctionSecurityManager();
            bool skip = security.Options.IsChangePreparingQtySecured
                && !IsAdmin
                && isMinusOperation
                && SalesOrderDetail.SendStatus >= (int)ESendStatus.Requested;
            if (skip)
            {
                var check = security.Options.ChangePreparingQtyCheckEnum;
                if (check == ESecurityCodeCheck.ManagerPassword || check == ESecurityCodeCheck.CodeOfAllRoles || check == ESecurityCodeCheck.CodeOfSales)
                {
                    await NavigationService.ShowPassCodeDialogAsync(
                        "Sécurité",
                        "Entrer le code pour continuer (qté en prépa)\n" + check.GetDisplayName(),
                        "", async (securityResult, securityCode) =>
                    {
                        // Closed first for the same reason as in CheckStep.
                        await NavigationService.CloseDialogAsync(true);
                        if (securityResult == true)
                        {
                            if (securityCode == security.Options.AdminCode
                                || ((check == ESecurityCodeCheck.ManagerPassword || check == ESecurityCodeCheck.CodeOfAllRoles) && securityCode == security.Options.ManagerCode)
                                || ((check == ESecurityCodeCheck.CodeOfAllRoles || check == ESecurityCodeCheck.CodeOfSales) && securityCode == security.Options.SalesCode))
                            {
                                ChangeQtyStep(callback);
                            }
                            else
                            {
                                CancelStep(callback, "Code invalide");
                            }
                        }
                        else
                        {
                            // A dismissed prompt cancels without a toast.
                            CancelStep(callback);
                        }
                    });
                }
                else if (check == ESecurityCodeCheck.CarrePad || check == ESecurityCodeCheck.CarrePapillons || check == ESecurityCodeCheck.CarreInformation)
                {
                    CancelStep(callback, "Impossible depuis Carré PAD");
                }
                else
                {
                    ChangeQtyStep(callback);
                }
            }
            else
            {
                ChangeQtyStep(callback);
            }
        }

        /// <summary>
        /// Ends the workflow with false; a null or empty message shows no toast.
        /// </summary>
        void CancelStep(Action<bool, ChangeQtySalesOrderDetailResult> callback, string toastMessage = null)
        {
            if (!string.IsNullOrEmpty(toastMessage))
            {
                // The toast is not awaited, so the callback runs without waiting for it to finish.
                DialogService.ShowToastAsync(toastMessage, EToastDuration.Long);
            }
            callback(false, Result);
        }

        /// <summary>
        /// Success path, reached only from ChangeQtyStep after the manager has returned Result.
        /// </summary>
        void FinalStep(Action<bool, ChangeQtySalesOrderDetailResult> callback)
        {
            callback(true, Result);
        }
    }
}
