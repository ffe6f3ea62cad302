namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// Says whether the send-log feature is on.
/// </summary>
public interface ISendLogFeatureConfiguration
{
    /// <summary>
    /// Whether the feature is on.
    /// </summary>
    Task<bool> IsEnabled();
}
