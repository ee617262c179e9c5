/*
 * Two filter values; Produit (0) is the default of an unset field, Classique is 1.
 */
namespace Brimera.Objects
{
    public enum EProductTypeFilter
    {
        Produit = 0,
        Classique = 1
    }
}
