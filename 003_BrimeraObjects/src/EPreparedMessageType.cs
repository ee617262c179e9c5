/*
 * None (0) is the only named message type and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum EPreparedMessageType
    {
        None = 0
    }
}
