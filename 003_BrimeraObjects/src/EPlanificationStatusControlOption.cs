/*
 * None (0) is the only named control option and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum EPlanificationStatusControlOption
    {
        None = 0
    }
}
