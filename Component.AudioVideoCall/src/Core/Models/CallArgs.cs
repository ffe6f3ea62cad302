/*
 * Base set of call parameters: platform, view and context objects, session, call type and name.
 * Subclasses add their own fields and reuse the protected copy constructor.
 */
using Microsoft.Maui.Devices;

namespace Component.AudioVideoCall.Core.Models
{
    public class CallArgs
    {
        public CallArgs()
        {

        }

        /// <summary>
        /// Copies every base property from callArgs. CallView and Context are reference copies, so
        /// both instances share the same view and context objects. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        protected CallArgs(CallArgs callArgs)
        {
            if (callArgs == null)
            {
                throw new ArgumentNullException("callArgs", $"{nameof(CallArgs)} should not be Null.");
            }
            this.Platform = callArgs.Platform;
            this.CallView = callArgs.CallView;
            this.Context = callArgs.Context;
            this.SessionId = callArgs.SessionId;
            this.CallType = callArgs.CallType;

            this.Name = callArgs.Name;
        }
        public DevicePlatform Platform { get; set; }
        public object CallView { get; set; }
        public object Context { get; set; }
        public string SessionId { get; set; }
        public CallType CallType { get; set; }

        public string Name { get; set; }
    }
}
