namespace DRALADEX.Maui.Services.PushNotification
{
    /// <summary>
    /// Defines show of notification
    /// </summary>
    public interface INotifier
    {
        /// <summary>
        /// Shows a notification built from the raw payload string; CancelNotification takes no
        /// identifier.
        /// </summary>
        void ShowNotification(string payload);
        void CancelNotification();
    }
}
