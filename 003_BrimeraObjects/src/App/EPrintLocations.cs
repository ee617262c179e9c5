namespace Brimera.Objects
{
    /// <summary>
    /// Emplacements d'impression d'une ligne (SalesOrderDetail.PrintLocations, en int) ; mêmes bits
    /// que EPrintLocation. NONE : la ligne n'a pas d'emplacement propre.
    /// </summary>
    public enum EPrintLocations
    {
        NONE = 0
    }
}
