/*
 * Sends cart requests and awaits their results: pending cart sales orders matching a filter,
 * cancelling or restoring a cart transaction, and turning one into a mobile sales order object.
 */
using System.Threading.Tasks;
using Brimera.Dtos;
using Brimera.Objects;

namespace JalvoVan.Services
{
    public interface ICartService
    {
        Task<SalesOrder[]> PostPendingCartSalesOrdersAsync(CartFilter filter);
        Task<CartDocumentResult> PostCancelCartAsync(CartInfoTransaction transaction);
        Task<CartDocumentResult> PostRestoreCartAsync(CartInfoTransaction transaction);
        Task<SalesOrderMobileObject> PostTransformCartToSalesOrderMobileObjectAsync(CartInfoTransaction transaction);
    }
}
