using System.Collections.Generic;

namespace Component.Http.Model
{
    /// <summary>
    /// What an HTTP call needs besides its body: the address, the bearer token, the content type,
    /// the timeout and extra headers.
    /// </summary>
    public class Request
    {
        /// <summary>
        /// The absolute address called.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Sent as a bearer token when set.
        /// </summary>
        public string AuthenticationToken { get; set; }

        /// <summary>
        /// The content type of the body and of the Accept header.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// The timeout in milliseconds; zero or less means the client's default.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Headers added to the call.
        /// </summary>
        public IDictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The body, or null when the call has none.
        /// </summary>
        public virtual object Body => null;
    }
}
