// Stand-in for Firebase Cloud Messaging (Xamarin.Firebase.Messaging), which exists only in Android builds.
namespace Firebase.Messaging
{
    /// <summary>
    /// A push message as it reached the device.
    /// </summary>
    public class RemoteMessage : Java.Lang.Object
    {
        /// <summary>
        /// A message with the sender's data.
        /// </summary>
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = new Dictionary<string, string>(data);
        }

        /// <summary>
        /// The sender's key-value data.
        /// </summary>
        public IDictionary<string, string> Data { get; }
    }
}
