/*
 * A rule checks a value of T and carries a settable message for failures.
 */
namespace JalvoVan.Validations
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
