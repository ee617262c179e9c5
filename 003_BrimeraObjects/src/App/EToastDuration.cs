namespace Brimera.Objects
{
    /// <summary>
    /// Durée d'affichage d'un toast, en secondes.
    /// </summary>
    public enum EToastDuration
    {
        Long = 3
    }
}
