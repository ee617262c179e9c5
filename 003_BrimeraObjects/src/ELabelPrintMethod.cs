/*
 * StringFormat (0) is the only named method and the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum ELabelPrintMethod
    {
        StringFormat = 0
    }
}
