namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Contains methods which are related to SoundFeedback
/// </summary>
public interface ISoundFeedbackService
{
    /// <summary>
    /// Checks whether SoundFeedback is currently supported on device.
    /// </summary>
    public Task<bool> IsSupportedAsync();

    /// <summary>
    /// Gets state of the SoundFeedback.
    /// </summary>
    public Task<bool> IsEnabledAsync();

    /// <summary>
    /// Enable SoundFeedback
    /// </summary>
    /// <returns>A task which returns true if is enabled successfully, else false.</returns>
    public Task<bool> EnableAsync();

    /// <summary>
    /// Disable SoundFeedback
    /// </summary>
    /// <returns>A task which returns true if is disabled successfully, else false.</returns>
    public Task<bool> DisableAsync();
}
