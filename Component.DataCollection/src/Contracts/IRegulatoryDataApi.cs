/*
 * Refit client contract that posts a string body to a URL given per call, with an overload that
 * also takes extra headers.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Component.DataCollection.Contracts;

public interface IRegulatoryDataApi
{
    [Post("")]
    Task<HttpResponseMessage> PostRegulatoryDataAsync([Url] Uri url,
        [Body] string content);

    /// <summary>
    /// Same post, with each dictionary entry added to the request as a header.
    /// </summary>
    [Post("")]
    Task<HttpResponseMessage> PostRegulatoryDataAsync([Url] Uri url,
        [Body] string content, [HeaderCollection] IDictionary<string, string> headers);
}
