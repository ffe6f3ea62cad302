/*
 * Enumerates push notification types, with alias names for several of them.
 */
namespace VideoCall.Core.Models
{
    /// <summary>
    /// Type for PushNotification
    /// </summary>
    public enum PushNotificationType : int
    {
        None,
        VoIP,
        CxxRemoteFitting,
        Chat,
        LessonReset,
        AsyncRemoteFitting,
        VideoCallRequest,
        /// <summary>
        /// Each alias equals an earlier member's value, so Unknown and None are both 0.
        /// </summary>
        Unknown = None,
        Voip = VoIP,
        RemoteFitting = CxxRemoteFitting,
        ChatMessage = Chat,
        Lessons = LessonReset
    }
}
