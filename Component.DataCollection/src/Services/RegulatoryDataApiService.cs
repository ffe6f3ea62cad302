namespace Component.DataCollection.Services;

using Component.DataCollection.Contracts;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// Service for interacting with the regulatory data API, utilizing Refit for REST API calls.
/// </summary>
public class RegulatoryDataApiService : IRegulatoryDataApi
{
    /// <summary>
    /// The base address is fixed here; each call still supplies its own full URL.
    /// </summary>
    private readonly IRegulatoryDataApi _refitApi;

    /// <summary>
    /// Initializes a new instance of the <see cref="RegulatoryDataApiService"/> class.
    /// </summary>
    /// <param name="baseUrl">The base URL for the regulatory data API.</param>
    public RegulatoryDataApiService(Uri baseUrl)
    {
        ArgumentNullException.ThrowIfNull(baseUrl);
        // AbsoluteUri throws for a relative Uri, so only absolute addresses get past this point.
        ArgumentException.ThrowIfNullOrEmpty(baseUrl.AbsoluteUri);
        _refitApi = Refit.RestService.For<IRegulatoryDataApi>(baseUrl.AbsoluteUri);
    }

    /// <summary>
    /// Sends regulatory data via HTTP POST request to the specified URL with the provided content.
    /// </summary>
    /// <param name="url">The URL to which the regulatory data should be sent.</param>
    /// <param name="content">The content of the regulatory data to be sent.</param>
    /// <returns>A task representing the asynchronous operation containing the HTTP response message.</returns>
    public Task<HttpResponseMessage> PostRegulatoryDataAsync(Uri url, string content)
    {
        return _refitApi.PostRegulatoryDataAsync(url, content);
    }

    /// <summary>
    /// Sends regulatory data via HTTP POST request to the specified URL with the provided content and headers.
    /// </summary>
    /// <param name="url">The URL to which the regulatory data should be sent.</param>
    /// <param name="content">The content of the regulatory data to be sent.</param>
    /// <param name="headers">The headers to be included in the HTTP POST request.</param>
    /// <returns>A task representing the asynchronous operation containing the HTTP response message.</returns>
    public Task<HttpResponseMessage> PostRegulatoryDataAsync(Uri url, string content, IDictionary<string, string> headers)
    {
        return _refitApi.PostRegulatoryDataAsync(url, content, headers);
    }
}
