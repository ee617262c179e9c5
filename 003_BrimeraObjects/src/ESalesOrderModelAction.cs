/*
 * None (0) is the only named model action and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum ESalesOrderModelAction
    {
        None = 0
    }
}
