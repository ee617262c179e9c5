namespace Brimera.Objects
{
    /// <summary>
    /// Ligne de produit affichée avec son stock (nom, unité, quantité en stock).
    /// </summary>
    public interface IProductInStockLine
    {
        string NameString { get; }
        string UnitCodeString { get; }
        string QtyInStockString { get; }
    }
}
