using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Affichage du clavier produits (réglage KeyBoardDisplayMode, défaut 0).
    /// </summary>
    public enum EKeyboardDisplayMode
    {
        [Display(Name = "Normal")]
        None = 0,
        [Display(Name = "Affichage seul")]
        ShowOnly = 1
    }
}
