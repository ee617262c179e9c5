/*
 * Two reward product types; Default is 0, the value an unset field holds.
 */
namespace Brimera.Objects
{
    public enum ERewardProductType
    {
        Default = 0,
        Product = 1
    }
}
