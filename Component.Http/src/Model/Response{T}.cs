using Component.Http.Services.HttpManager;

namespace Component.Http.Model
{
    /// <summary>
    /// The outcome of an HTTP call with the body read as T.
    /// </summary>
    public class Response<T> : Response
    {
        public Response(HttpOperationResultState resultState, string message = null) : base(resultState, message)
        {
        }

        /// <summary>
        /// The body read as T; default when the call failed.
        /// </summary>
        public T Content { get; set; }
    }
}
