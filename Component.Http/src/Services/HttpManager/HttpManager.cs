using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Newtonsoft.Json;

namespace Component.Http.Services.HttpManager
{
    /// <summary>
    /// Sends requests through one HttpClient. Bodies go out as JSON; a body read as object or string
    /// comes back as the raw text, any other type is read from JSON. Failures come back as states.
    /// </summary>
    public class HttpManager : IHttpManager
    {
        private readonly HttpClient _httpClient;

        public HttpManager() : this(new HttpClient())
        {
        }

        public HttpManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <inheritdoc />
        public Task<Response<T>> GetAsync<T>(Request request) => SendAsync<T>(HttpMethod.Get, request);

        /// <inheritdoc />
        public async Task<Response> PostAsync(Request request) => await SendAsync<object>(HttpMethod.Post, request);

        /// <inheritdoc />
        public Task<Response<T>> PostAsync<T>(Request request) => SendAsync<T>(HttpMethod.Post, request);

        /// <inheritdoc />
        public async Task<Response> PutAsync(Request request) => await SendAsync<object>(HttpMethod.Put, request);

        /// <inheritdoc />
        public Task<Response<T>> PutAsync<T>(Request request) => SendAsync<T>(HttpMethod.Put, request);

        private async Task<Response<T>> SendAsync<T>(HttpMethod method, Request request)
        {
            using var message = new HttpRequestMessage(method, request.Url);
            if (!string.IsNullOrEmpty(request.AuthenticationToken))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", request.AuthenticationToken);
            }

            foreach (var header in request.Headers)
            {
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            var contentType = string.IsNullOrEmpty(request.ContentType) ? "application/json" : request.ContentType;
            message.Headers.Accept.ParseAdd(contentType);
            if (request.Body != null)
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request.Body), Encoding.UTF8);
                message.Content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            }

            using var timeout = request.Timeout > 0 ? new CancellationTokenSource(request.Timeout) : new CancellationTokenSource();
            try
            {
                using var httpResponse = await _httpClient.SendAsync(message, timeout.Token);
                var body = await httpResponse.Content.ReadAsStringAsync();
                var response = new Response<T>(ToResultState(httpResponse.StatusCode), httpResponse.ReasonPhrase);
                if (httpResponse.IsSuccessStatusCode && !string.IsNullOrEmpty(body))
                {
                    response.Content = typeof(T) == typeof(object) || typeof(T) == typeof(string)
                        ? (T)(object)body
                        : JsonConvert.DeserializeObject<T>(body);
                }

                return response;
            }
            catch (OperationCanceledException exception)
            {
                return new Response<T>(HttpOperationResultState.Cancelled, exception.Message);
            }
            catch (HttpRequestException exception)
            {
                return new Response<T>(HttpOperationResultState.RequestError, exception.Message);
            }
            catch (Exception exception)
            {
                return new Response<T>(HttpOperationResultState.UnknownError, exception.Message);
            }
        }

        private static HttpOperationResultState ToResultState(HttpStatusCode statusCode)
        {
            var code = (int)statusCode;
            if (code >= 200 && code < 300)
            {
                return HttpOperationResultState.Ok;
            }

            if (code == 403)
            {
                return HttpOperationResultState.Unauthorized;
            }

            if (code >= 500)
            {
                return HttpOperationResultState.InternalServerError;
            }

            return Enum.IsDefined(typeof(HttpOperationResultState), code) && code >= 100
                ? (HttpOperationResultState)code
                : HttpOperationResultState.HttpError;
        }
    }
}
