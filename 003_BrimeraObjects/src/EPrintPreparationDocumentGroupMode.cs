/*
 * Two grouping modes; SalesOrder is 0 and so is the default when unset.
 */
namespace Brimera.Objects
{
    public enum EPrintPreparationDocumentGroupMode
    {
        SalesOrder = 0,
        Postponed = 1
    }
}
