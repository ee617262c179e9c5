using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Contrôle du nom de table saisi (réglage MapStrictMode, défaut 0) : NoMap accepte toute table,
    /// MapSuggestion demande confirmation pour une table hors plan (MapStrictMode.TablePrompt),
    /// MapRequired la refuse (MapStrictMode.TableNotAllowed).
    /// </summary>
    public enum EMapStrictMode
    {
        [Display(Name = "Sans plan de salle")]
        NoMap = 0,
        [Display(Name = "Plan de salle suggéré")]
        MapSuggestion = 1,
        [Display(Name = "Plan de salle obligatoire")]
        MapRequired = 2
    }
}
