/*
 * Shared names for the administrator role, the document-posting callbacks and the order and
 * product events. They are static readonly rather than const, so they are read at run time instead
 * of being compiled into callers.
 */
namespace Brimera.Objects.api
{
    public static class Constants
    {
        #region USER ROLE
        public static readonly string USER_ROLE_ADMIN = "Administrator";
        #endregion

        #region CALLBACK NAME

        public static readonly string CALLBACK_NAME_CART_DOCUMENT = "PostCartDocument";
        public static readonly string CALLBACK_NAME_ORDER_DOCUMENT = "PostOrderDocument";
        public static readonly string CALLBACK_NAME_RECEIPT_DOCUMENT = "PostReceiptDocument";

        #endregion

        #region EVENT NAME

        public static readonly string EVENT_NAME_ORDER = "OrderEvent";
        public static readonly string EVENT_NAME_PRODUCT = "ProductEvent";

        #endregion
    }
}
