/*
 * Four reward methods; Absolute (0) is the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum ERewardCalculationMethod
    {
        Absolute = 0,
        Percent = 1,
        PercentTotalDue = 2,
        Free = 3
    }
}
