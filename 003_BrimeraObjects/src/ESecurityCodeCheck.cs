using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Code demandé pour une fonction protégée : le code propre à la fonction (…Code), ou, côté
    /// application, le mot de passe responsable / le code d'un rôle, ou une saisie impossible depuis un poste Carré.
    /// </summary>
    public enum ESecurityCodeCheck
    {
        AdminFunctionCode = 0,
        CancelCode = 1,
        ChangeQtyCode = 2,
        DiscountCode = 3,
        EndOfServiceCode = 4,
        OpenDrawerCode = 5,
        PrintNoteCode = 6,
        ProofCode = 7,
        ShutdownCode = 8,
        [Display(Name = "Mot de passe responsable")]
        ManagerPassword = 9,
        [Display(Name = "Code de tous les rôles")]
        CodeOfAllRoles = 10,
        [Display(Name = "Code vendeur")]
        CodeOfSales = 11,
        CarrePad = 12,
        CarrePapillons = 13,
        CarreInformation = 14
    }
}
