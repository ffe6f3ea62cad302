using System.Threading.Tasks;
using Component.Http.Model;

namespace Component.Http.Services.Contracts
{
    /// <summary>
    /// Sends HTTP calls and reports their outcome instead of throwing.
    /// </summary>
    public interface IHttpManager
    {
        /// <summary>
        /// GET, with the body read as T.
        /// </summary>
        Task<Response<T>> GetAsync<T>(Request request);

        /// <summary>
        /// POST of the request's model.
        /// </summary>
        Task<Response> PostAsync(Request request);

        /// <summary>
        /// POST of the request's model, with the body read as T.
        /// </summary>
        Task<Response<T>> PostAsync<T>(Request request);

        /// <summary>
        /// PUT of the request's model.
        /// </summary>
        Task<Response> PutAsync(Request request);

        /// <summary>
        /// PUT of the request's model, with the body read as T.
        /// </summary>
        Task<Response<T>> PutAsync<T>(Request request);
    }
}
