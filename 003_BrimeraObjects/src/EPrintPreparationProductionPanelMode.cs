/*
 * None (0) is the only named panel mode and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum EPrintPreparationProductionPanelMode
    {
        None = 0
    }
}
