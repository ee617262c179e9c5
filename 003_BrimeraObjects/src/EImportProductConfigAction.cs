/*
 * None (0) is the only named action and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum EImportProductConfigAction
    {
        None = 0
    }
}
