// Stand-in for the Plugin.LocalNotification package (not served by the registry).
using Plugin.LocalNotification.EventArgs;

namespace Plugin.LocalNotification
{
    /// <summary>
    /// An in-memory notification centre. Nothing is permitted until the user's answer to the
    /// permission prompt is set; requests carry no schedule, so a shown notification is delivered
    /// at once and nothing stays pending.
    /// </summary>
    public class LocalNotificationCenter : INotificationService
    {
        private readonly List<NotificationRequest> _delivered = new();
        private bool _permitted;

        /// <inheritdoc />
        public event NotificationActionTappedEventHandler NotificationActionTapped;

        /// <summary>
        /// What the user answers when asked for the notification permission.
        /// </summary>
        public bool UserGrantsPermission { get; set; }

        /// <inheritdoc />
        public Task<bool> RequestNotificationPermission()
        {
            _permitted = UserGrantsPermission;
            return Task.FromResult(_permitted);
        }

        /// <inheritdoc />
        public Task<bool> Show(NotificationRequest notificationRequest)
        {
            if (!_permitted)
            {
                return Task.FromResult(false);
            }

            _delivered.RemoveAll(request => request.NotificationId == notificationRequest.NotificationId);
            _delivered.Add(notificationRequest);
            return Task.FromResult(true);
        }

        /// <inheritdoc />
        public bool Clear(params int[] notificationIdList)
        {
            return _delivered.RemoveAll(request => notificationIdList.Contains(request.NotificationId)) > 0;
        }

        /// <inheritdoc />
        public bool ClearAll()
        {
            _delivered.Clear();
            return true;
        }

        /// <inheritdoc />
        public Task<IList<NotificationRequest>> GetDeliveredNotificationList()
        {
            return Task.FromResult<IList<NotificationRequest>>(_delivered.ToList());
        }

        /// <inheritdoc />
        public Task<IList<NotificationRequest>> GetPendingNotificationList()
        {
            return Task.FromResult<IList<NotificationRequest>>(new List<NotificationRequest>());
        }

        /// <summary>
        /// The user taps a delivered notification (action 0) or one of its actions.
        /// </summary>
        public void Tap(int notificationId, int actionId = 0)
        {
            var request = _delivered.Single(delivered => delivered.NotificationId == notificationId);
            NotificationActionTapped?.Invoke(new NotificationActionEventArgs { ActionId = actionId, Request = request });
        }
    }
}
