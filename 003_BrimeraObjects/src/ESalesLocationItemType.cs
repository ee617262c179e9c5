/*
 * None (0) is the only named item type and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum ESalesLocationItemType
    {
        None = 0
    }
}
