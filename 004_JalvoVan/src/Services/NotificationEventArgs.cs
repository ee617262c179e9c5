/*
 * Two settable strings, a title and a message, handed with a received notification to its
 * handlers.
 */
using System;

namespace JalvoVan.Services {
    /// <summary>
    /// Arguments of INotificationManager.NotificationReceived.
    /// </summary>
    public class NotificationEventArgs : EventArgs {
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
