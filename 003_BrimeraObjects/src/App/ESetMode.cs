using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Saisie des menus. Réglage du terminal (None, Sequencial, AllSameTime) et réglage du serveur
    /// (SalesTypeOptions.SetMode : 0 non précisé, 1 groupé, 2 non groupé) partagent les valeurs :
    /// 0 = non précisé, 1 = tous les choix en même temps, 2 = choix par choix.
    /// </summary>
    public enum ESetMode
    {
        [Display(Name = "Aucun")]
        NotSpecified = 0,
        [Display(Name = "Aucun")]
        None = NotSpecified,
        [Display(Name = "Tout en même temps")]
        AutoSetSelection = 1,
        [Display(Name = "Tout en même temps")]
        AllSameTime = AutoSetSelection,
        [Display(Name = "Séquentiel")]
        SalesOrderDetailSelection = 2,
        [Display(Name = "Séquentiel")]
        Sequencial = SalesOrderDetailSelection
    }
}
