using Component.Http.Services.HttpManager;

namespace Component.Http.Model
{
    /// <summary>
    /// The outcome of an HTTP call.
    /// </summary>
    public class Response
    {
        public Response(HttpOperationResultState resultState, string message = null)
        {
            ResultState = resultState;
            Message = message;
        }

        /// <summary>
        /// The state the call ended in.
        /// </summary>
        public HttpOperationResultState ResultState { get; }

        /// <summary>
        /// The reason given by the server or the error, when there is one.
        /// </summary>
        public string Message { get; set; }
    }
}
