namespace Brimera.ApplicationObjects
{
    /// <summary>
    /// Profil d'une tuile : une ou plusieurs clôtures Z. Sérialisé en int (TouchApplication.ProfilApplicationValue).
    /// </summary>
    public enum EProfilApplication
    {
        MonoZ = 0,
        MultiZ = 1
    }
}
