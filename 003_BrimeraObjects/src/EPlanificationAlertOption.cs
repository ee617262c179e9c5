/*
 * None (0) is the only named alert option and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum EPlanificationAlertOption
    {
        None = 0
    }
}
