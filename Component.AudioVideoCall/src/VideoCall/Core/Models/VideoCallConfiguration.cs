/*
 * Settings model that VideoCallConfigurationService fills by deserializing the JSON configuration;
 * property names must match the JSON keys for values to be set.
 */
using Component.AudioVideoCall.Core.Models;

namespace VideoCall.Core.Models;

public class VideoCallConfiguration
{
    public int CallAcceptTimeOutInMilliSeconds { get; set; }
    public int CallPreparationTimeoutInMilliSeconds { get; set; }
    public int CallChannelPreparationTimeoutInMilliSeconds { get; set; }
    public int CallViewPreparationTimeoutInMilliSeconds { get; set; }
    public int HttpRequestTimeoutInMiliSeconds { get; set; }
    public SignallingType SignallingType { get; set; }
    public string VideoCallEndpoint { get; set; }
    public string LiveSwitchVideoCallEndpoint { get; set; }
    public string LiveSwitchTokenEndpoint { get; set; }
    public string HttpContentType { get; set; }
    public int HiLowBatteryThresholdInPercentage { get; set; }
    public int AppIcon { get; set; }
    /// <summary>
    /// VideoCallContext parses this with Version.Parse and compares it with each non-Portal
    /// payload's ConnexxVersion. Payloads at or above this value use LiveSwitch; lower ones use
    /// IceLink.
    /// </summary>
    public string LiveSwitchSupportedConnexxVersion { get; set; }
    public int CallRetryTimeout { get; set; }
    public int CallReRegisterBackoff { get; set; }
    public int CallMaxRegisterBackoff { get; set; }
}
