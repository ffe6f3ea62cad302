namespace Component.AudioVideoCall.Services.RemoteFitting
{
    /// <summary>
    /// Represents a video remote fitting component.
    /// </summary>
    public interface IVideoRemoteFittingComponent
    {
        /// <summary>
        /// Gets or sets the ConnexxId.
        /// </summary>
        Guid ConnexxId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the fitting session is in process.
        /// </summary>
        bool IsFittingSessionInProcess { get; set; }

        /// <summary>
        /// Clears the current fitting session.
        /// </summary>
        void ClearSession();

        /// <summary>
        /// Indicates that a remote fitting session has started.
        /// </summary>
        void RemoteFittingStarted();

        /// <summary>
        /// Indicates that a remote fitting session has ended.
        /// </summary>
        void RemoteFittingEnded();

        /// <summary>
        /// Shows or hides the fitting banner.
        /// </summary>
        /// <param name="isBannerVisible">A value indicating whether the banner is visible.</param>
        void ShowHideFittingBanner(bool isBannerVisible);

        /// <summary>
        /// Occurs when a remote fitting event happens.
        /// </summary>
        event EventHandler<bool>? OnRemoteFittingEvent;

        /// <summary>
        /// Occurs when a CXX confirmation request is received.
        /// </summary>
        event EventHandler<bool>? OnCxxConfirmationRequest;
    }
}
