/*
 * Sends notifications, optionally at a given time, accepts received ones and raises
 * NotificationReceived.
 */
using System;

namespace JalvoVan.Services
{
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;
        void Initialize();

        /// <summary>
        /// notifyTime defaults to null, so a call may omit the time entirely.
        /// </summary>
        void SendNotification(string title, string message, DateTime? notifyTime = default);
        void ReceiveNotification(string title, string message);
    }
}
