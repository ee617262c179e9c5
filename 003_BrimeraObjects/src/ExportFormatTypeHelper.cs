/*
 * Maps an optional export format to a file extension without a dot: CSV gives "csv", XLS gives
 * "xlsx", and null or any other value gives "txt".
 */
namespace Brimera.Objects
{
    public class ExportFormatTypeHelper
    {
        public static string GetFileExtension(EExportFormatType? type)
        {
            if (type.HasValue)
                switch (type)
                {
                    case EExportFormatType.CSV: return "csv";
                    case EExportFormatType.XLS: return "xlsx";
                    default: return "txt";
                }
            return "txt";
        }
    }
}
