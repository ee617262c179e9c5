namespace Brimera.Objects
{
    /// <summary>
    /// Type d'un ProductSet (ProductSet.ProductSetType, en int) : menu ou composition.
    /// </summary>
    public enum EProductSetType
    {
        Set = 0,
        Composition = 1
    }
}
