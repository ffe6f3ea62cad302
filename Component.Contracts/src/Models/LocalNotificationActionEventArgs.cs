using System;

namespace Component.Contracts.Models
{
    /// <summary>
    /// A tap on a local notification or one of its actions.
    /// </summary>
    public class LocalNotificationActionEventArgs : EventArgs
    {
        /// <summary>
        /// The action tapped.
        /// </summary>
        public int ActionId { get; set; }

        /// <summary>
        /// The notification tapped.
        /// </summary>
        public LocalNotificationRequest Request { get; set; }
    }
}
