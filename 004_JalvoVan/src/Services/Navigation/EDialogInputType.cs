/*
 * Kinds of dialog input: Int at 0, Decimal at 1 and String at 2.
 */
namespace JalvoVan.Services.Navigation
{
    public enum EDialogInputType
    {
        Int,
        Decimal,
        String
    }
}
