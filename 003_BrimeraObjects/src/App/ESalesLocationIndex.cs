using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Salle affichée par défaut (réglage DefaultSalesLocationIndex, défaut 0 = première salle).
    /// </summary>
    public enum ESalesLocationIndex
    {
        [Display(Name = "Salle 1")]
        Index1 = 0,
        [Display(Name = "Salle 2")]
        Index2 = 1,
        [Display(Name = "Salle 3")]
        Index3 = 2,
        [Display(Name = "Salle 4")]
        Index4 = 3,
        [Display(Name = "Salle 5")]
        Index5 = 4,
        [Display(Name = "Salle 6")]
        Index6 = 5
    }
}
