/*
 * Two string constants for message types; like the action constants, they match only by exact,
 * case-sensitive text.
 */
namespace Brimera.Objects
{
    public class MessageType
    {
        public const string ScheduledTask = "ScheduledTask";
        public const string OnlyOnce = "OnlyOnce";
    }
}
