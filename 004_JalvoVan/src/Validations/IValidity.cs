/*
 * A single settable IsValid flag for objects that track their validity.
 */
namespace JalvoVan.Validations
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
