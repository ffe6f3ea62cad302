using Component.RemoteControl.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Navigation, texts and tracking of the modes banner.
/// </summary>
internal interface IModesBannerViewModelHelper
{
    /// <summary>
    /// Opens the list of modes.
    /// </summary>
    Task NavigateToMyModeList();

    /// <summary>
    /// Tracks that a mode was chosen.
    /// </summary>
    void TrackMyModeSelection();

    /// <summary>
    /// The modes that can be the favourite.
    /// </summary>
    IList<MyModeModel> GetCandidatesOfFavoriteModes();

    /// <summary>
    /// Tells the user that streaming keeps the mode from being enabled.
    /// </summary>
    Task ShowStreamingOngoingDialog(string message);

    /// <summary>
    /// Whether the mode can be the favourite.
    /// </summary>
    bool IsFavoriteMode(TemporaryHearingInstrumentSetting mode);
}
