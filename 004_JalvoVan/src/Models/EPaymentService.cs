/*
 * Selects a payment provider; None is 0, the default value of any unassigned field of this type.
 */
namespace JalvoVan.Models
{
    public enum EPaymentService
    {
        None,
        Nepting,
        Yavin
    }
}
