// Stand-in for Firebase Cloud Messaging (Xamarin.Firebase.Messaging), which exists only in Android builds.
namespace Firebase.Messaging
{
    /// <summary>
    /// The app's receiver of push messages and of the device's registration tokens.
    /// </summary>
    public abstract class FirebaseMessagingService : global::Android.App.Service
    {
        /// <summary>
        /// Called with each message that reaches the device.
        /// </summary>
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        /// <summary>
        /// Called with the token that addresses this device, whenever a new one is issued.
        /// </summary>
        public virtual void OnNewToken(string token)
        {
        }

        /// <summary>
        /// The messaging service hands the message that reached the device to the receiver.
        /// </summary>
        public void DeliverMessage(RemoteMessage message) => OnMessageReceived(message);

        /// <summary>
        /// The messaging service hands the token it issued for this device to the receiver.
        /// </summary>
        public void DeliverNewToken(string token) => OnNewToken(token);
    }
}
