/*
 * Fetches a caller-typed voip configuration via GET and a LiveSwitch token via POST from the
 * backend. Each public request method builds a new header dictionary from the payload, then builds
 * a Request with RequestBuilder. That request takes its base URL and auth token from the adapter,
 * and its endpoint path, content type and timeout from the configuration service. The method sends
 * it through IHttpManager, logs the result state, and turns that state into content or an
 * exception. HCP details come straight from the adapter, and the class keeps no state beyond its
 * injected services.
 */
using Microsoft.Extensions.Logging;
using System.Text;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Models.LiveSwitch;
using Component.Http.Model;
using Component.Http.Services.HttpManager;
using Component.Http.Services.Contracts;

namespace Component.AudioVideoCall.Services.VideoCall;

/// <summary>
/// Calls the backend for voip configuration and LiveSwitch tokens, tagging each request with the
/// call's correlation headers.
/// </summary>
public class VideoCallBackendService : IVideoCallBackendService
{
    /// <summary>
    /// Header names for the two correlation values; because AddCorrelationHeaders uses Add, each
    /// name can appear at most once per request.
    /// </summary>
    private const string RequestIdHeaderKey = "request-id";
    private const string CorrelationContextKey = "Correlation-Context";

    /// <summary>
    /// The adapter supplies base URL, auth token and HCP details, while the configuration service
    /// supplies endpoint paths, content type and timeout.
    /// </summary>
    private readonly IHttpManager _httpManager;
    private readonly IVideoCallAdapter _videoCallAdapter;
    private readonly ILogger<VideoCallBackendService> _logger;
    private readonly IVideoCallConfigurationService _videoCallConfigurationService;

    public VideoCallBackendService(IHttpManager httpManager, IVideoCallAdapter videoCallAdapter,
        ILogger<VideoCallBackendService> videoCallLogger, IVideoCallConfigurationService videoCallConfigurationService)
    {
        _httpManager = httpManager;
        _videoCallAdapter = videoCallAdapter;
        _logger = videoCallLogger;
        _videoCallConfigurationService = videoCallConfigurationService;
    }

    /// <summary>
    /// Delegates directly to the adapter with no correlation headers, logging or result mapping.
    /// </summary>
    public Task<HcpDetails> GetHcpDetailsAsync()
    {
        return _videoCallAdapter.GetHcpDetailsAsync();
    }

    /// <summary>
    /// Returns the content only on Ok; an auth failure throws AuthenticationException and any other
    /// result throws HttpRequestException.
    /// </summary>
    public async Task<T> GetVoipConfigurationAsync<T>(VoipPayload voipPayload) where T : new()
    {
        // A new dictionary per call keeps headers from one request out of the next and keeps the
        // Add calls from clashing with earlier keys.
        var headers = new Dictionary<string, string>();
        AddCorrelationHeaders(headers, voipPayload);

        // Each request fetches a fresh auth token from the adapter rather than caching one.
        var getTildeConfigurationArgs = await BuildVoipConfigurationArgs<T>(headers);

        // Exceptions thrown by the manager itself propagate unchanged; only a returned result
        // state is mapped below.
        var voipConfigurationApiResponse = await _httpManager.GetAsync<T>(getTildeConfigurationArgs);

        // Logs the result state before it is checked, so failures are recorded too.
        Log(voipConfigurationApiResponse.ResultState);

        if (voipConfigurationApiResponse.ResultState == HttpOperationResultState.Ok)
            return voipConfigurationApiResponse.Content;

        // Checked after Ok, so every state other than Ok and AuthenticationError falls through to
        // the HttpRequestException.
        if (voipConfigurationApiResponse.ResultState == HttpOperationResultState.AuthenticationError)
            throw new System.Security.Authentication.AuthenticationException(
                $"Voip configuration could not be retrieved - invalid auth token");

        throw new HttpRequestException($"Voip configuration could not be retrieved");
    }

    private async Task<Component.Http.Model.Request<T>> BuildVoipConfigurationArgs<T>(
        IDictionary<string, string> headers)
        where T : new()
    { 
        // The configuration is read on each build, so a changed configuration applies from the
        // next request onward.
        var VideoCallConfiguration = _videoCallConfigurationService.VideoCallConfiguration;
        var authToken = await _videoCallAdapter.GetAuthTokenAsync();
        
        var videoCallEndpoint = BuildVideoCallEndpoint(VideoCallConfiguration);

        // No model is set here, unlike the token request, so this request carries only URL, token,
        // content type, timeout and headers.
        return new RequestBuilder<T>().WithUrl(videoCallEndpoint)
            .WithAuthenticationToken(authToken)
            .WithContentType(VideoCallConfiguration.HttpContentType)
            .WithTimeout(VideoCallConfiguration.HttpRequestTimeoutInMiliSeconds).WithHeaders(headers)
            .Build();
    }

    /// <summary>
    /// Headers are added only when present, so null or empty values never produce empty headers;
    /// Add throws if the same key is already in the dictionary.
    /// </summary>
    private static void AddCorrelationHeaders(IDictionary<string, string> headers, VoipPayload voipPayload)
    {
        // For a payload with RequestId "r1" and a null CorrelationContext, only the request-id
        // header is added.
        if (!string.IsNullOrEmpty(voipPayload.RequestId)) headers.Add(RequestIdHeaderKey, voipPayload.RequestId);

        if (!string.IsNullOrEmpty(voipPayload.CorrelationContext))
            headers.Add(CorrelationContextKey, voipPayload.CorrelationContext);
    }

    private string BuildVideoCallEndpoint(global::VideoCall.Core.Models.VideoCallConfiguration videoCallConfiguration)
    {
        // The path is appended as is; if the base URL lacks a trailing slash and the path lacks a
        // leading one, the two parts run together.
        var endPoint = videoCallConfiguration.LiveSwitchVideoCallEndpoint;  
        return new StringBuilder(_videoCallAdapter.GetVideoCallBaseUrl()).Append(endPoint).ToString();
    }

    private void Log(HttpOperationResultState httpResultState)
    {
        // The state goes into a dictionary so the logger gets it as one structured LogProperties
        // value; token results share this message text.
        var logProperties = new Dictionary<string, string> { ["ResultState"] = httpResultState.ToString() };
        _logger.LogInformation("Received voip configuration from backend {LogProperties}", logProperties);
    }

    /// <summary>
    /// Same result handling as the configuration request: only Ok returns, anything else throws.
    /// </summary>
    public async Task<LiveSwitchTokenResponse> GetLiveSwitchTokenAsync(VoipPayload voipPayload,
        LiveSwitchTokenRequest liveSwitchTokenRequest)
    {
        // START and END bracket only the success path, so a failed call logs START and its result
        // state but never END.
        _logger.LogInformation("GetLiveSwitchTokenAsync START");

        var headers = new Dictionary<string, string>();
        AddCorrelationHeaders(headers, voipPayload);

        // This request also fetches a new auth token from the adapter.
        var getLiveSwitchTokenArgs = await BuildLiveSwitchTokenArgs(headers, liveSwitchTokenRequest);

        var getLiveSwitchTokenApiResponse =
            await _httpManager.PostAsync<LiveSwitchTokenResponse>(getLiveSwitchTokenArgs);

        Log(getLiveSwitchTokenApiResponse.ResultState);

        if (getLiveSwitchTokenApiResponse.ResultState == HttpOperationResultState.Ok)
        {
            var response = getLiveSwitchTokenApiResponse.Content;

            _logger.LogInformation("GetLiveSwitchTokenAsync END");
            
            return response;
        }

        // Same order as the configuration request: Ok first, then AuthenticationError, then every
        // other state throws HttpRequestException.
        if (getLiveSwitchTokenApiResponse.ResultState == HttpOperationResultState.AuthenticationError)
            throw new System.Security.Authentication.AuthenticationException(
                $"LiveSwitch Token could not be retrieved - invalid Backend API Auth token");

        throw new HttpRequestException($"LiveSwitch Token could not be retrieved");
    }

    private async Task<Component.Http.Model.Request<LiveSwitchTokenRequest>> BuildLiveSwitchTokenArgs(
        IDictionary<string, string> headers, LiveSwitchTokenRequest liveSwitchTokenRequest)
    {
        var videoCallConfiguration = _videoCallConfigurationService.VideoCallConfiguration;
        var authToken = await _videoCallAdapter.GetAuthTokenAsync();
        var videoCallTokenEndpoint = BuildVideoCallTokenEndpoint(videoCallConfiguration);

        // The joined token URL is logged before the request is built, so a bad join of base URL
        // and path shows up in the logs.
        _logger.LogInformation("videoCallLiveSwitchTokenEndpoint - {VideoCallLiveSwitchTokenEndpoint}", videoCallTokenEndpoint);

        // The request is typed on the outgoing LiveSwitchTokenRequest, which it carries as its
        // model, while PostAsync is typed on the LiveSwitchTokenResponse it returns.
        return new RequestBuilder<LiveSwitchTokenRequest>()
            .WithUrl(videoCallTokenEndpoint)
            .WithAuthenticationToken(authToken)
            .WithModel(liveSwitchTokenRequest)
            .WithContentType(videoCallConfiguration.HttpContentType)
            .WithTimeout(videoCallConfiguration.HttpRequestTimeoutInMiliSeconds)
            .WithHeaders(headers).Build();
    }

    /// <summary>
    /// Joins base URL and token path with no separator added, like BuildVideoCallEndpoint.
    /// </summary>
    private string BuildVideoCallTokenEndpoint(
        global::VideoCall.Core.Models.VideoCallConfiguration videoCallConfiguration)
    {
        return new StringBuilder(_videoCallAdapter.GetVideoCallBaseUrl()).Append(
            videoCallConfiguration.LiveSwitchTokenEndpoint).ToString();
    }
}
