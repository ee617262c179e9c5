/*
 * Two statuses: None (0) is the default of an unset field, and Deleted is 1.
 */
namespace Brimera.Objects
{
    public enum EBusinessEntityStatus
    {
        None = 0,
        Deleted = 1
    }
}
