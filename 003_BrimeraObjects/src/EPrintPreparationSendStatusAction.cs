/*
 * Two status actions; None (0) is what an unset field holds, Preparing is 1.
 */
namespace Brimera.Objects
{
    public enum EPrintPreparationSendStatusAction
    {
        None = 0,
        Preparing = 1
    }
}
