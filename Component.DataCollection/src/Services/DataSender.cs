/*
 * Posts an HITelemetryData object as UTF-8 JSON to an address through a single static HttpClient
 * that all instances share. For the failures it handles (blank address, null data or payload, any
 * status other than 201 Created, or an exception) it returns an HttpResponseMessage instead of
 * throwing, with the content replaced by an AsError string carrying an ErrorCode, and raises that
 * string through OnLogError. Send blocks on the asynchronous path by reading Result. UseHttpClient
 * swaps the shared client for every instance at once.
 */
using Component.DataCollection.Extensions;
using Component.DataCollection.Models;

using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Component.DataCollection.Services;

/// <summary>
/// Implementation of <see cref="IDataSender"/> using <see cref="HttpClient"/>.
/// </summary>
internal class DataSender : IDataSender, ILogEvents
{
    /// <summary>
    /// Static, so a client set through UseHttpClient affects every DataSender, including ones
    /// created earlier.
    /// </summary>
    private static HttpClient _httpClient;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage(Justification = "Setting of string not relevant and event not tried")]
    public event Action<string> OnLogDebug;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage(Justification = "Setting of string not relevant and event not tried")]
    public event Action<string> OnLogError;

    /// <inheritdoc/>
    public string XFunctionsKey { get; set; }
        
    /// <inheritdoc/>
    static DataSender()
    {
        // Runs once before the first use of the type; the Accept header list is emptied, so
        // requests carry no default Accept value.
        _httpClient = new HttpClient();
            
        _httpClient.DefaultRequestHeaders.Accept.Clear();
    }

    /// <summary>
    /// Use specific <see cref="HttpClient" /> instance.
    /// </summary>
    /// <param name="httpClient">The <see cref="HttpClient" /> instance.</param>
    public static void UseHttpClient(HttpClient httpClient)
    {
        // The previous client is disposed before the swap, so callers must not keep using it; the
        // new client will in turn be disposed by the next call.
        _httpClient?.Dispose();
        _httpClient = httpClient;
    }

    /// <inheritdoc/>
    public HttpResponseMessage Send(string address, HITelemetryData data)
        => SendAsync(address, data).Result;

    /// <summary>
    /// Each error branch modifies the same response object, so callers read the ErrorCode and
    /// message from its content.
    /// </summary>
    private async Task<HttpResponseMessage> SendAsync(string address, HITelemetryData data)
    {
        // Starting value; both early returns and the catch block modify this object rather than
        // build a new one.
        var response = new HttpResponseMessage(HttpStatusCode.BadRequest);
        response.SetStringContent("Message could not be sent for unknown reason.".AsError(ErrorCode.Unknown, response));

        try
        {
            LogDebug($"Start sending data to '{address}'...");
            // Null, empty or whitespace addresses end here with NoEndpoint and no request is sent.
            if (string.IsNullOrWhiteSpace(address))
            {
                var noAddress = "No endpoint address has been specified.".AsError(ErrorCode.NoEndpoint, response);
                response.SetStringContent(noAddress);
                LogError(noAddress);
                return response;
            }

            // Catches both null data and a null Payload; an empty payload list passes and is
            // posted.
            if (data?.Payload == null)
            {
                var noPayload = "No payload has been provided.".AsError(ErrorCode.NoPayload, response);
                response.SetStringContent(noPayload);
                LogError(noPayload);
                return response;
            }

            // Serialized twice: compact JSON for the body and indented JSON only for the debug
            // log.
            var dataJson = JsonConvert.SerializeObject(data);
            LogDebug(JsonConvert.SerializeObject(data, formatting: Formatting.Indented));
            var content = new ByteArrayContent(Encoding.UTF8.GetBytes(dataJson));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                
            // The key travels as a content header and only when it is not blank.
            if(!string.IsNullOrWhiteSpace(XFunctionsKey)) content.Headers.Add("x-functions-key", XFunctionsKey);

            LogDebug($"Post data to '{address}'...");
            // From here on the server's response object is the one modified and returned.
            response = await _httpClient
                .PostAsync(address, content)
                .ConfigureAwait(false);
            LogDebug($"Data posted to '{address}'...");

            // When not successful 
            if (response.StatusCode != HttpStatusCode.Created)
            {
                // The body is read synchronously and then overwritten by the error text; for
                // example a 200 OK with body "ok" also counts as a failure and becomes a
                // ServerError message containing "ok".
                var responseResult = response.Content.ReadAsStringAsync().Result;
                var error = ($"DataSender sent data to '{address}' with negative response: " +
                            $"{responseResult}").AsError(ErrorCode.ServerError, response);

                response.SetStringContent(error);
                LogError(error);
            }

            LogDebug($"Finished sending data to '{address}'...");
        }
        catch (Exception ex)
        {
            // The status is forced to BadRequest on whichever response is current, so a server 500
            // whose body read throws is returned as 400 with InternalError.
            response.StatusCode = HttpStatusCode.BadRequest;

            // Log exception ex
            var warn = $"A client error occurred: {ex.Message}".AsError(ErrorCode.InternalError, response);
            response.SetStringContent(warn);
            LogError(warn);
        }

        // returns all response code and messages to the caller, which also might need to handle the unsuccessful responses
        return response;
    }

    /// <inheritdoc/>
    protected void LogError(string message)
            => OnLogError?.Invoke(message);

    /// <inheritdoc/>
    protected void LogDebug(string message)
    {
    }
}
