/*
 * Two states; Inactive is 0, so an unset status reads Inactive.
 */
namespace Brimera.Objects
{
    public enum ESystemConfigurationStateStatus
    {
        Inactive = 0,
        Active = 1
    }
}
