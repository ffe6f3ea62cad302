/*
 * Holds the current remote fitting session's id and in-progress flag, and relays fitting
 * notifications as events. Start raises OnRemoteFittingEvent with false and end raises it with
 * true, while the banner call forwards its visibility flag through OnCxxConfirmationRequest.
 */
namespace Component.AudioVideoCall.Services.RemoteFitting;

/// <summary>
/// Manages the remote fitting state and operations for video calls.
/// </summary>
public class VideoRemoteFittingComponent : IVideoRemoteFittingComponent
{
    public Guid ConnexxId { get; set; }
    public bool IsFittingSessionInProcess { get; set; }

    public event EventHandler<bool> OnRemoteFittingEvent;
    public event EventHandler<bool> OnCxxConfirmationRequest;

    public VideoRemoteFittingComponent()
    {
        ClearSession();
    }

    /// <summary>
    /// Also run by the constructor, so a new instance starts with Guid.Empty and no session in
    /// process.
    /// </summary>
    public void ClearSession()
    {
        ConnexxId = Guid.Empty;
        IsFittingSessionInProcess = false;
    }

    public void RemoteFittingStarted()
      => OnRemoteFittingEvent?.Invoke(this, false);

    public void RemoteFittingEnded()
      => OnRemoteFittingEvent?.Invoke(this, true);

    public void ShowHideFittingBanner(bool isBannerVisible)
      => OnCxxConfirmationRequest?.Invoke(this, isBannerVisible);
}
