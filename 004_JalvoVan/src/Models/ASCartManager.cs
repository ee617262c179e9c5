/*
 * Wraps the cart service for pending carts: fetching them, flagging expired ones, and restoring,
 * cancelling or converting one by sales order id. The services are resolved once in the static
 * constructor, so their ViewModelLocator registrations must exist before any member is first used.
 * Every id-based call stamps the current user login and POS machine name into a
 * CartInfoTransaction.
 */
using System;
using System.Threading.Tasks;
using Brimera.Dtos;
using Brimera.Objects;
using JalvoVan.Services;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Models
{
    public static class ASCartManager
    {
        private static ICartService _CartService;
        private static ISettingsService _SettingsService;

        #region Constructor

        static ASCartManager()
        {
            _CartService = ViewModelLocator.Resolve<ICartService>();
            _SettingsService = ViewModelLocator.Resolve<ISettingsService>();
        }
        #endregion

        public static async Task<SalesOrder[]> GetPendingCartSalesOrdersAsync(CartFilter filter)
        {
            var salesOrders = await _CartService.PostPendingCartSalesOrdersAsync(filter);

            // Each order's IsCancelled is overwritten from its CreateDate and the configured
            // limit, replacing whatever value the service returned.
            var limit = _SettingsService.CartValidationLimitInMinutes;
            foreach (var so in salesOrders)
            {
                so.IsCancelled = ASCartManager.IsCartObsolete(so.CreateDate, limit);
            }
            return salesOrders;
        }

        /// <summary>
        /// A limit of zero or less disables expiry. Otherwise, a cart created at 10:00 with a
        /// 30-minute limit is obsolete only once local DateTime.Now is strictly after 10:30.
        /// CreateDate is compared with no time-zone conversion.
        /// </summary>
        public static bool IsCartObsolete(DateTime createDateTime, int validationLimitInMinutes)
        {
            if (validationLimitInMinutes > 0)
            {
                var limitDate = createDateTime.AddMinutes(validationLimitInMinutes);
                if (DateTime.Now > limitDate)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// The service task is returned unawaited, so failures surface where the caller awaits it.
        /// </summary>
        public static Task<CartDocumentResult> RestoreCartAsync(Guid salesOrderId)
        {
            var info = new CartInfoTransaction()
            {
                SalesOrderId = salesOrderId,
                UserLogin = ASUserManager.GetCurrentUserLogin(),
                MachineName = ASPosMachineManager.GetCurrentPosMachineName()
            };
            return _CartService.PostRestoreCartAsync(info);
        }

        public static Task<CartDocumentResult> CancelCartAsync(Guid salesOrderId)
        {
            var info = new CartInfoTransaction()
            {
                SalesOrderId = salesOrderId,
                UserLogin = ASUserManager.GetCurrentUserLogin(),
                MachineName = ASPosMachineManager.GetCurrentPosMachineName()
            };
            return _CartService.PostCancelCartAsync(info);
        }

        public static Task<SalesOrderMobileObject> TransformCartToSalesOrderMobileObjectAsync(Guid salesOrderId)
        {
            var info = new CartInfoTransaction()
            {
                SalesOrderId = salesOrderId,
                UserLogin = ASUserManager.GetCurrentUserLogin(),
                MachineName = ASPosMachineManager.GetCurrentPosMachineName()
            };
            return _CartService.PostTransformCartToSalesOrderMobileObjectAsync(info);
        }
    }
}
