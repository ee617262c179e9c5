/*
 * Three display modes; All is 0, so an unset field equals All.
 */
namespace Brimera.Objects
{
    public enum EDisplayOrderMode
    {
        All = 0,
        Paid = 1,
        Shipped = 2
    }
}
