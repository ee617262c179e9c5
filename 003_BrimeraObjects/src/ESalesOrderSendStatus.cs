/*
 * Two send statuses; None (0) is the default and Done is 1.
 */
namespace Brimera.Objects
{
    public enum ESalesOrderSendStatus
    {
        None = 0,
        Done = 1
    }
}
