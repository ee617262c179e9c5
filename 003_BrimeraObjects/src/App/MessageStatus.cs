namespace Brimera.Objects
{
    /// <summary>
    /// Values for Message.Status.
    /// </summary>
    public class MessageStatus
    {
        /// <summary>
        /// Message not yet handled by its target.
        /// </summary>
        public const int New = 0;
    }
}
