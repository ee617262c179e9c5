namespace Brimera.Objects
{
    /// <summary>
    /// None : produit sans statut particulier (valeur par défaut).
    /// </summary>
    public enum EProductStatus
    {
        None = 0,
        Epuise = 1,
        Orphan = 2
    }
}
