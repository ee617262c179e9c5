/*
 * Keeps sales orders consistent between the local operational cache and the order service. It
 * recomputes an order's totals, counts and next level from its detail tree, reads orders from the
 * in-memory cache, builds new orders and moves them to another sales location. It also forwards
 * edit, print and query requests to the server. RefreshPropertiesOffline loads the details through
 * ASSalesOrderDetailManager and passes them to the recursive ComputeSumOffline, which adds every
 * figure into ref parameters that are then written back onto the order in one pass. The order and
 * settings services are resolved once in the static constructor and shared by all server-facing
 * methods, most of which return the service's task unawaited.
 */
using System;
using System.Linq;
using Brimera.Objects;
using Brimera.ApplicationObjects;
using System.Threading.Tasks;
using System.Collections.Generic;
using JalvoVan.Services;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Models
{
    public static class ASSalesOrderManager
    {
        /// <summary>
        /// Every server call in this class goes through this one instance, set in the static
        /// constructor.
        /// </summary>
        static IOrderService _OrderService;
        /// <summary>
        /// Read only when a print request carries no shared printer id, to decide whether embedded
        /// printer text is requested.
        /// </summary>
        static ISettingsService _SettingsService;

        /// <summary>
        /// Runs once, before the first use of any member. If either Resolve call throws here, the
        /// type cannot initialise and every later access to the class throws a
        /// TypeInitializationException.
        /// </summary>
        static ASSalesOrderManager() {
            _OrderService = ViewModelLocator.Resolve<IOrderService>();
            _SettingsService = ViewModelLocator.Resolve<ISettingsService>();
        }

        /// <summary>
        /// Recomputes every derived figure of an order from its current details and stamps it as
        /// modified. Each accumulator starts at zero, with two exceptions. The next level starts at
        /// the sentinel 99. The max level starts at the stored LevelCount, so LevelCount can only
        /// grow: a stored 2 with details at levels 1 and 3 becomes 3, while details only at level 1
        /// leave it at 2.
        /// </summary>
        public static void RefreshPropertiesOffline(SalesOrder salesOrder) {
            var subTotal = (decimal)0;
            var totalDue = (decimal)0;
            var totalDueWoTax = (decimal)0;
            var taxAmount = (decimal)0;
            var salesOrderDetailCount = (double)0;
            var salesOrderDetailCountToSend = (double)0;
            var setCount = 0;
            var setCompletedCount = 0;
            var productGuestCount = (double)0;
            // Sentinel meaning no qualifying line was found; ComputeSumOffline only ever lowers
            // it, and it is turned back into null below.
            var nextLevelToRequest = 99;
            var totalOffSales = (decimal)0;

            var maxLevel = salesOrder.LevelCount;
            // Waits synchronously for the details task; if that task faults, the exception arrives
            // wrapped in an AggregateException.
            var salesOrderDetails = ASSalesOrderDetailManager.GetSalesOrderDetailsAsync(salesOrder).Result;
            ComputeSumOffline(salesOrderDetails, ref subTotal, ref totalDue, ref totalDueWoTax, ref taxAmount, 
                ref salesOrderDetailCount, ref salesOrderDetailCountToSend, ref productGuestCount,
                ref nextLevelToRequest, ref maxLevel, ref setCompletedCount, ref setCount, ref totalOffSales);

            if (maxLevel > salesOrder.LevelCount) salesOrder.LevelCount = maxLevel;
            // Only for orders whose guest count follows the products. The fractional total is
            // floored, so 2.7 becomes 2; otherwise the entered GuestCount is kept.
            if (salesOrder.IsProductGuestCount) salesOrder.GuestCount = (int)Math.Floor(productGuestCount);
            salesOrder.SubTotal = subTotal;
            salesOrder.TotalDue = totalDue;
            salesOrder.TotalDueWoTax = totalDueWoTax;
            salesOrder.TaxAmount = taxAmount;
            salesOrder.SalesOrderDetailCount = salesOrderDetailCount;
            salesOrder.SalesOrderDetailCountToSend = salesOrderDetailCountToSend;
            salesOrder.SetCompletedCount = setCompletedCount;
            salesOrder.SetCount = setCount;
            salesOrder.TotalOffSales = totalOffSales;
           
            salesOrder.NextLevelToSend = nextLevelToRequest;
            // Maps the sentinel to null when no line qualified; otherwise the lowest qualifying
            // level found in the tree is kept.
            if (nextLevelToRequest == 99) salesOrder.NextLevelToSend = null;
            else salesOrder.NextLevelToSend = nextLevelToRequest;
            // xModifiedDate copies ModifiedDate rather than reading the clock again, so the two
            // stamps are always identical.
            salesOrder.ModifiedDate = SystemConfig.ServerDateTimeNow;
            salesOrder.xModifiedDate = salesOrder.ModifiedDate;
        }

        /// <summary>
        /// Walks a detail list depth-first and adds each line's figures into the caller's ref
        /// accumulators, so one set of totals covers the whole tree. A null list adds nothing. Send
        /// counting and level tracking run for every visited line, cancelled or not. Money,
        /// quantities, guest values and set counts are added only for lines that are not cancelled,
        /// and because recursion happens only in that branch, children of a cancelled line are
        /// never visited at all.
        /// </summary>
        static void ComputeSumOffline(IEnumerable<SalesOrderDetail> salesOrderDetails, 
            ref decimal subTotal, ref decimal totalDue, ref decimal totalDueWoTax, ref decimal taxAmount,
            ref double salesOrderDetailCount, ref double salesOrderDetailCountToSend, ref double productGuestCount,
            ref int nextLevelToRequest, ref int maxLevel, ref int setCompletedCount, ref int setCount, ref decimal totalOffSales) {
            if (salesOrderDetails == null) return;
            foreach(var e in salesOrderDetails) {

                // Lines with SendStatus 0 add their absolute quantity, so a line with Qty -2 still
                // adds 2 to the to-send count.
                if (e.SendStatus == 0) {
                    // A child line counts only when it carries the set-element or package-element
                    // flag; other children add nothing here.
                    if (e.ParentSalesOrderDetailId.HasValue) {
                        if (SalesOrderDetail.ItemsCountHasSetElementDetailFlag(e.ItemsCount) ||
                                SalesOrderDetail.ItemsCountHasPackageElementDetailFlag(e.ItemsCount)) {
                            salesOrderDetailCountToSend += System.Math.Abs(e.Qty);
                        }
                    } else {
                        // A top-level line counts unless it is a set, special-offer set, package,
                        // SP set or discount voucher. Those containers add nothing themselves;
                        // only their flagged element lines, handled above, are counted.
                        if (!SalesOrderDetail.ItemsCountHasSetFlag(e.ItemsCount) &&
                            !SalesOrderDetail.ItemsCountHasSpecialOfferSetFlag(e.ItemsCount) &&
                            !SalesOrderDetail.ItemsCountHasPackageFlag(e.ItemsCount) &&
                            !SalesOrderDetail.ItemsCountHasSPSetFlag(e.ItemsCount) &&
                            !SalesOrderDetail.ItemsCountHasDiscountVoucherFlag(e.ItemsCount)) {

                            salesOrderDetailCountToSend += System.Math.Abs(e.Qty);
                        }
                    }
                }

                // Lines with SendStatus 1 that are not containers, compo elements or side dishes
                // pull nextLevelToRequest down to their level. Qualifying lines at levels 3 and 2
                // leave it at 2.
                if (e.SendStatus == 1 && 
                    !SalesOrderDetail.ItemsCountHasSetFlag(e.ItemsCount) &&
                    !SalesOrderDetail.ItemsCountHasSpecialOfferSetFlag(e.ItemsCount) &&
                    !SalesOrderDetail.ItemsCountHasPackageFlag(e.ItemsCount) &&
                    !SalesOrderDetail.ItemsCountHasSPSetFlag(e.ItemsCount) && 
                    !SalesOrderDetail.ItemsCountHasCompoElementDetailFlag(e.ItemsCount) &&
                    !SalesOrderDetail.ItemsCountHasSideDishDetailFlag(e.ItemsCount)) {
                    if (e.Level < nextLevelToRequest) nextLevelToRequest = e.Level;
                }

                // Cancelled lines at this depth still raise maxLevel, since this check sits before
                // the cancellation test.
                if (e.Level > maxLevel) maxLevel = e.Level; 

                // Cancelled lines stop here: they add no money, no quantity, no guest value and no
                // set count, and their child lines are not walked.
                if (e.IsCancelled) {
                } else {
                    // Off-sales lines are still added to every total below; totalOffSales tracks
                    // their TotalDue on top of that, not instead of it.
                    if (SalesOrderDetail.xFlagsGetOffSales(e.xFlags)) {
                        totalOffSales += e.TotalDue;
                    }
                    subTotal += e.SubTotal;
                    totalDue += e.TotalDue;
                    totalDueWoTax += e.TotalDueWoTax;
                    taxAmount += e.TaxAmount;

                    // Recurses into any line with a set, special-offer set, SP set, package or
                    // compo flag, or with the contains-details flag. Such a line adds its own Qty
                    // to the detail count only when it is a priced package, and its children
                    // supply the rest. For example, a package priced 10 with Qty 1 and two free
                    // elements counts 1. A package priced 0 with two priced elements of Qty 1
                    // counts 2.
                    if (!(!SalesOrderDetail.ItemsCountHasSetFlag(e.ItemsCount) &&
                        !SalesOrderDetail.ItemsCountHasSpecialOfferSetFlag(e.ItemsCount) &&
                        !SalesOrderDetail.ItemsCountHasSPSetFlag(e.ItemsCount) &&
                        !SalesOrderDetail.ItemsCountHasPackageFlag(e.ItemsCount) &&
                        !SalesOrderDetail.ItemsCountHasCompoFlag(e.ItemsCount)) ||
                        SalesOrderDetail.ItemsCountHasContainsDetailsFlag(e.ItemsCount)
                        ) {

                        if (SalesOrderDetail.ItemsCountHasPackageFlag(e.ItemsCount) && (e.UnitPrice != decimal.Zero)) salesOrderDetailCount += e.Qty;
                        ComputeSumOffline(e.SalesOrderDetails, 
                            ref subTotal, ref totalDue, ref totalDueWoTax, ref taxAmount, 
                            ref salesOrderDetailCount, ref salesOrderDetailCountToSend, ref productGuestCount,
                            ref nextLevelToRequest, ref maxLevel, ref setCompletedCount, ref setCount, ref totalOffSales);
                    }
                    else {
                        // Package elements count only when priced. Any other leaf line adds its
                        // Qty unconditionally, whatever its price.
                        if (SalesOrderDetail.ItemsCountHasPackageElementDetailFlag(e.ItemsCount)) {
                            if (e.UnitPrice != decimal.Zero) salesOrderDetailCount += e.Qty; 
                        } else salesOrderDetailCount += e.Qty;
                    }
                    
                    // Applies to every non-cancelled line, containers and children alike: a
                    // UnitGuestValue of 0.5 on Qty 3 adds 1.5.
                    productGuestCount += e.UnitGuestValue * e.Qty;

                    // Only top-level sets and SP sets are counted. A set is complete when
                    // NbOfChoiceInSet is set and SetDetailCount equals it: 3 of 3 counts as
                    // complete, 2 of 3 does not.
                    if (!e.ParentSalesOrderDetailId.HasValue &&
                        (SalesOrderDetail.ItemsCountHasSPSetFlag(e.ItemsCount) || SalesOrderDetail.ItemsCountHasSetFlag(e.ItemsCount))) {
                        setCount += 1;
                        if (e.NbOfChoiceInSet != null && (e.SetDetailCount == e.NbOfChoiceInSet)) setCompletedCount += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Vide toutes les données de la vente.
        /// Efface le Cache de la vente
        /// </summary>
        /// <param name="salesOrderId">Identifiant de la vente</param>
        internal static void ClearCacheOffline(Guid salesOrderId) {
            while (Appx.Instance.Op.SalesOrders.Contains(salesOrderId)) Appx.Instance.Op.SalesOrders.Remove(salesOrderId);
        }

        /// <summary>
        /// Renvoie l'objet SalesOrder du Cache à partir de son Id
        /// </summary>
        /// <param name="salesOrderId">Identifiant de la vente</param>
        /// <returns>Renvoie l'objet SalesOrder du Cache à partir de son Id</returns>
        internal static SalesOrder GetSalesOrderOffline(Guid salesOrderId) {
            // Unlike GetOpSalesOrderOffline, no Contains check precedes the lookup, so this is
            // meant for ids already held in the cache.
            return Appx.Instance.Op.SalesOrders.GetInstance(salesOrderId).SalesOrder;
        }

        /// <summary>
        /// Renvoie l'objet OpSalesOrder du Cache à partir de son Id
        /// </summary>
        /// <param name="salesOrderId">Identifiant de la vente</param>
        /// <returns>Renvoie l'objet OpSalesOrder du Cache à partir de son Id</returns>
        internal static Appx.OpData.OpSalesOrder GetOpSalesOrderOffline(Guid salesOrderId) {
            // Checks membership first and returns null for an id the cache does not hold.
            if (Appx.Instance.Op.SalesOrders.Contains(salesOrderId)) return Appx.Instance.Op.SalesOrders.GetInstance(salesOrderId);
            else return null;
        }

        internal static Appx.OpData.OpSalesOrder[] GetOpSalesOrdersOffline() {
            // ToArray copies the current instances into a new array, so the result does not follow
            // later additions or removals in the cache.
            return Appx.Instance.Op.SalesOrders.GetInstances().ToArray();
        }

        internal static Appx.OpData.OpSalesOrder[] GetOpSalesOrdersByNameOffline(string value) {
            // Uses an exact, case-sensitive match on the name. Several cached orders can share a
            // name, so all of them are returned.
            return Appx.Instance.Op.SalesOrders.GetInstances().Where(it => it.SalesOrder.Name == value).ToArray();
        }

        /// <summary>
        /// Moves an order to another sales location in place. The order takes the target location's
        /// name, id and sales type name. The given details are re-taxed only when the old and new
        /// sales types have different TaxId values. Only TaxId and TaxRate change on the details;
        /// none of their amounts are recalculated here.
        /// </summary>
        public static SalesOrder TransferSalesOrderOffline(SalesOrder salesOrderToTransfer, IEnumerable<SalesOrderDetail> salesOrderDetails, SalesLocationItem targetSalesLocationItem) {
            // The current type is looked up by the order's existing SalesTypeName, so this must
            // run before that name is overwritten just below.
            var currentSalesType = Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(salesOrderToTransfer.SalesTypeName);
            var targetSalesType = Appx.Instance.Ref.SalesTypes.SalesTypeCacheById.GetInstance(targetSalesLocationItem.SalesTypeId);
            salesOrderToTransfer.SalesTypeName = targetSalesType.Name;
            salesOrderToTransfer.Name = targetSalesLocationItem.Name;
            salesOrderToTransfer.SalesLocationItemId = targetSalesLocationItem.SalesLocationItemId;

            // Change les taux de tva (si nécessaire)
            if (currentSalesType.TaxId != targetSalesType.TaxId) {
                ChangeTaxOffline(salesOrderDetails, Appx.Instance.Ref.Taxes.TaxCache.GetInstance(targetSalesType.TaxId));
            }
            return salesOrderToTransfer;
        }

        /// <summary>
        /// Sets the tax on every line of the tree. It recurses only into non-null, non-empty child
        /// arrays and leaves the lines' stored amounts untouched.
        /// </summary>
        static void ChangeTaxOffline(IEnumerable<SalesOrderDetail> salesOrderDetails, Tax tax) {
            foreach (var salesOrderDetail in salesOrderDetails) {
                salesOrderDetail.TaxId = tax.TaxId;
                salesOrderDetail.TaxRate = tax.Value;
                if (salesOrderDetail.SalesOrderDetails != null && salesOrderDetail.SalesOrderDetails.Length > 0)
                    ChangeTaxOffline(salesOrderDetail.SalesOrderDetails, tax);
            }
        }
        /// <summary>
        /// Crée un objet SalesOrder et met à jour les propriétées modifiée nécessaires
        /// </summary>
        /// <param name="guestCount">Nombre de couverts</param>
        /// <param name="salesLocationItem">Objet SalesLocationItem</param>
        /// <param name="salesOrderName">Nom de la vente en cours</param>
        /// <returns>Renvoie un objet avec toutes les propriétées d'une vente, peut contenir ou non des ventes produits</returns>
        public static SalesOrder NewSalesOrderOffline(SalesType salesType, User ownerUser, int? guestCount, SalesLocationItem salesLocationItem, string salesOrderName) {
            // The creator is ownerUser when one is given, otherwise the current user.
            // EditUserLogin below always uses the current user, so the creator and editor logins
            // can differ.
            var editUser = ownerUser ?? Appx.Instance.CurrentUser;
            // Builds an order that exists only locally, with a fresh Guid as its id and IsOffline
            // set. Status starts as EDITING when guestCount is null or 0 and as COUVERT otherwise,
            // so 4 guests gives COUVERT. A null salesLocationItem leaves SalesLocationItemId null.
            // Each date field reads ServerDateTimeNow separately.
            var salesOrder = new SalesOrder() {
                BeginEditDate = SystemConfig.ServerDateTimeNow,
                BusinessEntityBrimeraCode = Appx.Instance.Ref.DefaultBusinessEntity.BrimeraCode,
                CreateDate = SystemConfig.ServerDateTimeNow,
                CreatePosMachineName = ASPosMachineManager.GetCurrent().Name,
                CreateUserLogin = editUser.Login,
                DataOrigin = "IN", 
                LevelMode = (int)salesType.LevelMode,
                EditPosMachineName = ASPosMachineManager.GetCurrent().Name,
                EditUserLogin = Appx.Instance.CurrentUser.Login,
                GuestCount = guestCount,
                IsOffline = true,
                IsProductGuestCount = salesType.GuestCountBehaviour == GuestCountBehaviour.AUTO.Id,
                IsWoTax = false,
                ModifiedDate = SystemConfig.ServerDateTimeNow,
                Name = salesOrderName,
                SalesLocationItemId = salesLocationItem?.SalesLocationItemId,
                SalesOrderId = Guid.NewGuid(),
                SalesTypeName = salesType.Name,
                SalesTypeCode = salesType.Code,
                Status = guestCount == null || guestCount.Value == 0 ? ESalesStatus.EDITING : ESalesStatus.COUVERT,
                SalesOrderType = "Vente",
                xModifiedDate = SystemConfig.ServerDateTimeNow
            };
            return salesOrder;
        }

        /// <summary>
        /// Crée une nouvelle vente sur le serveur
        /// </summary>
        /// <param name="guestCount">Nombre de couverts</param>
        /// <param name="salesLocationItem">Objet SalesLocationItem</param>
        /// <param name="salesOrderName">Nom de la vente en cours</param>
        /// <returns>Renvoie un objet avec toutes les propriétées d'une vente, peut contenir ou non des ventes produits</returns>
        public static Task<SalesOrderMobileObject> NewSalesOrderAsync(SalesType salesType, User ownerUser, int? guestCount, SalesLocationItem salesLocationItem, string salesOrderName) {
            // The order is built locally with the same defaults as an offline order, then handed
            // to the service, whose task carries the server's resulting object.
            var salesOrder = NewSalesOrderOffline(salesType, ownerUser, guestCount, salesLocationItem, salesOrderName);
            return _OrderService.NewSalesOrderAsync(salesOrder);
        }

        /// <summary>
        /// Imprime des commandes cuisine sur une imprimante distante
        /// </summary>
        /// <param name="commands">Commandes d'impression à imprimer</param>
        /// <returns>Tâche asynchrone</returns>
        public static async Task<bool> ServerPrintAsync(string commands, EPrintLocation printLocation, string profilId, string sharedPrinterId) {
            await _OrderService.PostServerPrintAsync(new PrintRequest {
                Commands = commands, 
                PrinterLocation = printLocation, 
                ProfilId = profilId, 
                SharedPrinterId = sharedPrinterId
            });
            // Reaching this line means the post completed. A failing post throws out of the await
            // above rather than producing false.
            return true;
        }

        /// <summary>
        /// Début d'édition des information d'une vente (uniquement pour une édition côté serveur)
        /// </summary>
        /// <param name="salesOrder">Vente à éditer</param>
        /// <returns>Tâche asynchrone</returns>
        public static Task<SalesOrderMobileObject> BeginEditSalesOrderAsync(SalesOrder salesOrder, string editUserLogin, string editPosMachineName) {

            // On actualise le posmachine et vendeur qui modifie la vente
            salesOrder.EditUserLogin = editUserLogin;
            // Both editor fields are written onto the caller's own object before sending, so they
            // stay changed locally whatever the server replies.
            salesOrder.EditPosMachineName = editPosMachineName;
            return _OrderService.BeginEditSalesOrderAsync(salesOrder);
        }

        /// <summary>
        /// Fin d'édition des information d'une vente (uniquement pour une édition côté serveur)
        /// </summary>
        /// <param name="salesOrder">Vente à éditer</param>
        /// <returns>Tâche asynchrone</returns>
        public static Task<SalesOrderMobileObject> EndEditSalesOrderAsync(SalesOrder salesOrder) {
            // Sends the order unchanged; unlike BeginEditSalesOrderAsync, no editor fields are
            // refreshed first.
            return _OrderService.EndEditSalesOrderAsync(salesOrder);
        }

        public static Task<SalesOrder[]> GetActiveSalesOrdersAsync() {
             return _OrderService.GetActiveSalesOrdersAsync();
        }

        /// <summary>
        /// The same filter type drives the closed orders, their payments and the closed report
        /// print below.
        /// </summary>
        public static Task<SalesOrder[]> GetClosedSalesOrdersAsync(ClosedSalesOrderFilter filter) {
             return _OrderService.PostGetClosedSalesOrdersAsync(filter);
        }

        public static Task<SalesOrderPayment[]> GetClosedSalesOrderPaymentsAsync(ClosedSalesOrderFilter filter) {
             return _OrderService.PostGetClosedSalesOrderPaymentsAsync(filter);
        }

        public static  Task<ProductLineResult> GetProductLinesAsync(Guid? productId = null) {
             return _OrderService.GetProductLinesAsync(productId);
        }

        public static  Task<ProductConfigurationLineResult> GetProductConfigurationLinesAsync(Guid? productId = null) {
             return _OrderService.GetProductConfigurationLinesAsync(productId);
        }

        /// <summary>
        /// Builds an action object that asks the server to print an order's receipt again. The
        /// machine name, user login and preparation profile are read from their managers at call
        /// time. Only the order id is sent, not the order itself.
        /// </summary>
        public static  Task<SalesOrderMobileActionObject> RePrintReceiptAsync(SalesOrder salesOrder, string sharedPrintedId) {
             var mo = new SalesOrderMobileActionObject();
            mo.MobileVersion = Appx.Instance.MobileVersion;
            mo.PosMachineName = ASPosMachineManager.GetDefaultMachineName();
            mo.PrintReceipt = true;
            mo.ProfilId = ASPosMachineManager.GetPreparationProfilId(salesOrder);
            mo.SharedPrinterId = sharedPrintedId;
            mo.UserLogin = ASUserManager.GetCurrentUserLogin();
            // Si la SharedPrinterId est disponible - On désactive l'impression embarquée
            if (!string.IsNullOrEmpty(sharedPrintedId)) {
                mo.WithMobileReceiptTextItems = false;
            } else {
                mo.WithMobileReceiptTextItems = _SettingsService.UseEmbeddedPrinter;
            }
            mo.SalesOrderId = salesOrder.SalesOrderId;

             return _OrderService.PostSalesOrderMobileActionObjectAsync(mo);
        }

        /// <summary>
        /// Imprime un rapport de vente
        /// </summary>
        /// <param name="filter">Filtre à utiliser</param>
        /// <param name="sharedPrintedId">Identifiant de l'imprimante à utiliser</param>
        /// <returns>Renvoie l'objet contenant le rapport généré</returns>
        public static Task<ClosedReportMobileActionObject> ClosedSalesOrderReportPrintAsync(ClosedSalesOrderFilter filter, string sharedPrintedId) {
             // Follows the same printer rule as RePrintReceiptAsync: a non-empty shared printer id
             // turns report text items off, and otherwise UseEmbeddedPrinter decides.
             var mo = new ClosedReportMobileActionObject();
            mo.MobileVersion = Appx.Instance.MobileVersion;
            mo.PosMachineName = ASPosMachineManager.GetDefaultMachineName();
            mo.PrintReport = true;
            mo.SharedPrinterId = sharedPrintedId;
            mo.UserLogin = ASUserManager.GetCurrentUserLogin();
            mo.Filter = filter;
            // Si la SharedPrinterId est disponible - On désactive l'impression embarquée
            if (!string.IsNullOrEmpty(sharedPrintedId)) {
                mo.WithReportTextItems = false;
            } else {
                mo.WithReportTextItems = _SettingsService.UseEmbeddedPrinter;
            }
             return _OrderService.PostClosedReportMobileActionObjectAsync(mo);
        }
    }
}
