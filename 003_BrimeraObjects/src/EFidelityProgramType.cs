/*
 * Seven program types, numbered 0 to 6, with TotalDue (0) as the value of an unset field.
 */
namespace Brimera.Objects
{
    public enum EFidelityProgramType
    {
        TotalDue = 0,
        TotalPoint = 1,
        VisitCount = 2,
        TotalDueVisitCount = 3,
        Product = 4,
        ProductCount = 5,
        Activation = 6
    }
}
