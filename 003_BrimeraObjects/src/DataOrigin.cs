/*
 * Defines three string code constants with no behavior attached.
 */
namespace Brimera.Objects
{
    public class DataOrigin
    {
        public const string In = "IN";
        public const string Ex = "EX";
        public const string InGroup = "IN_GROUP";
    }
}
