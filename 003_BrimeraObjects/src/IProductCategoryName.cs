namespace Brimera.Objects
{
    /// <summary>
    /// Ligne rattachée à une catégorie de produits.
    /// </summary>
    public interface IProductCategoryName
    {
        string ProductCategoryName { get; }
    }
}
