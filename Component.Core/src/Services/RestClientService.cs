using System.Net.Http;
using Component.Contracts;
using Refit;

namespace Component.Core.Services
{
    /// <summary>
    /// Creates Refit clients that send through one HttpClient and its base address.
    /// </summary>
    public class RestClientService : IRestClientService
    {
        private readonly HttpClient _httpClient;

        public RestClientService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public T CreateClient<T>()
        {
            return RestService.For<T>(_httpClient);
        }
    }
}
