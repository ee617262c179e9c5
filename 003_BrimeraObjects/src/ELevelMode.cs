/*
 * Two level modes; NextLevel (0) is what an unset field holds.
 */
namespace Brimera.Objects
{
    public enum ELevelMode
    {
        NextLevel = 0,
        NextGuest = 1
    }
}
