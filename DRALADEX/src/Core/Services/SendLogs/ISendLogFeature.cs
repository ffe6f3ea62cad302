namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// Lets the user send the app's log.
/// </summary>
public interface ISendLogFeature
{
    /// <summary>
    /// Switches the feature on as its configuration says.
    /// </summary>
    void Activate();
}
