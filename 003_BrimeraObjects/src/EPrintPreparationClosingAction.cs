/*
 * Two closing actions; None (0) is the default of an unset field, Transfer is 1.
 */
namespace Brimera.Objects
{
    public enum EPrintPreparationClosingAction
    {
        None = 0,
        Transfer = 1
    }
}
