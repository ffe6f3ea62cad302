/*
 * Picks the call framework for an incoming VoIP payload and keeps it as VideoCallStrategy. A
 * Portal-origin payload always gets LiveSwitch. Any other payload must carry a major.minor
 * ConnexxVersion. That version is compared with the configured LiveSwitch minimum: at or above the
 * minimum yields LiveSwitch, below it yields IceLink. The resolver delegate builds the chosen
 * strategy. The strategy then receives the payload, and the choice is reported to the tracking
 * service. Disposing the context disposes the current strategy.
 */
using Microsoft.Extensions.Logging;
using Component.AudioVideoCall.Core.Models;
using System.Text.RegularExpressions;
using static Component.AudioVideoCall.Core.Startup;
using Component.AudioVideoCall.Services.Utilities;

namespace Component.AudioVideoCall.Services.VideoCall;

public sealed class VideoCallContext : IVideoCallContext, IDisposable
{
    public IVideoCallStrategy VideoCallStrategy { get; private set; }

    private readonly AVCallFrameworkResolver _callFrameworkResolver;
    private readonly ILogger<VideoCallContext> _videoCallContextLogger;
    private readonly IVideoCallConfigurationService _videoCallConfigurationService;
    private readonly IVideoCallDataTrackingService _videoCallDataTrackingService;
    private VoipPayload _voipPayload;

    public VideoCallContext(AVCallFrameworkResolver callFrameworkResolver,
        ILogger<VideoCallContext> videoCallContextLogger, IVideoCallConfigurationService videoCallConfigurationService,
        IVideoCallDataTrackingService videoCallDataTrackingService)
    {
        _callFrameworkResolver = callFrameworkResolver;
        _videoCallContextLogger = videoCallContextLogger;
        _videoCallConfigurationService = videoCallConfigurationService;
        _videoCallDataTrackingService = videoCallDataTrackingService;
    }

    public IVideoCallStrategy SetStrategy(VoipPayload payload)
    {
        // Stored so InitializeService and IsConnexxVersionValid can read it; each call overwrites
        // the previous payload.
        _voipPayload = payload;

        InitializeService();

        // Runs only after InitializeService succeeds; if that throws, this and the tracking call
        // are skipped and VideoCallStrategy keeps its earlier value.
        VideoCallStrategy.SetPayload(_voipPayload);

        _videoCallDataTrackingService.TrackCallStrategy(VideoCallStrategy.CurrentStrategy);

        return VideoCallStrategy;
    }

    private void InitializeService()
    {
        _videoCallContextLogger.LogInformation("Initializing VideoCallStrategy.");

        // Portal calls skip the version check entirely, so their ConnexxVersion is never read.
        if (_voipPayload.Origin == CallOrigin.Portal)
        {
            _videoCallContextLogger.LogInformation($"AudioVideoCall - CallOrigin - {_voipPayload.Origin}");
            VideoCallStrategy = _callFrameworkResolver.Invoke(VideoCallStrategies.LiveSwitch);
            return;
        }

        if (IsConnexxVersionValid())
        {
            // The configured minimum is not checked against the regex, so it must be a string
            // Version.Parse accepts.
            var liveSwitchConnexxVersion =
                Version.Parse(_videoCallConfigurationService.VideoCallConfiguration
                    .LiveSwitchSupportedConnexxVersion);

            var currentConnexxVersion = Version.Parse(_voipPayload.ConnexxVersion);

            // Example: minimum "2.5" and payload "2.10" parse to 2.5 and 2.10. Minor 10 is greater
            // than 5, so LiveSwitch is chosen. Payload "2.4" would select IceLink.
            VideoCallStrategy = currentConnexxVersion >= liveSwitchConnexxVersion
                ? _callFrameworkResolver.Invoke(VideoCallStrategies.LiveSwitch)
                : _callFrameworkResolver.Invoke(VideoCallStrategies.IceLink);

            _videoCallContextLogger.LogInformation($"AudioVideoCall - currentConnexxVersion - {currentConnexxVersion} " +
                                               $"&& liveSwitchConnexxVersion - {liveSwitchConnexxVersion}");
        }
        else
        {
            _videoCallContextLogger.LogInformation($"AudioVideoCall - Invalid ConnexxVersion - {_voipPayload.ConnexxVersion}");
            // A version like "2", "2.1.3" or "v2.1" fails the regex and ends strategy selection
            // with this exception, which StartPrepareCall in AVCallService does not catch.
            throw new ArgumentException(
                $"Invalid ConnexxVersion ({_voipPayload.ConnexxVersion}) to initialize strategy.", "ConnexxVersion");
        }

        _videoCallContextLogger.LogInformation($"VideoCallStrategy initialized as - {VideoCallStrategy.CurrentStrategy}");
    }

    private bool IsConnexxVersionValid()
    {
        // Accepts exactly two dot-separated digit groups; matching is bounded by a 500 ms timeout,
        // after which .NET throws RegexMatchTimeoutException.
        var rgx = new Regex(@"^\d+\.\d+$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(500));
        return rgx.Match(_voipPayload.ConnexxVersion.Trim()).Success;
    }

    public void Dispose()
    {
        VideoCallStrategy?.Dispose();
    }
}
