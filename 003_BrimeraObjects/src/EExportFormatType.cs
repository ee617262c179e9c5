/*
 * Two export formats; CSV is 0 and so is the default when unset.
 */
namespace Brimera.Objects
{
    public enum EExportFormatType
    {
        CSV = 0,
        XLS = 1
    }
}
