using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Réglage OrderMode du terminal (défaut 1).
    /// </summary>
    public enum EOrderMode
    {
        [Display(Name = "Terminal et caisse")]
        Both = 0,
        [Display(Name = "Caisse")]
        POS = 1
    }
}
