using AsyncAwaitBestPractices.MVVM;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// The modes banner of the home screen with the modes that can be the favourite.
/// </summary>
internal class ModesBannerViewModel : HomeViewChildViewModel
{
    private readonly IModesBannerViewModelHelper _modesBannerViewModelHelper;

    public ModesBannerViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, IModesBannerViewModelHelper modesBannerViewModelHelper, ILogger<ModesBannerViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
        _modesBannerViewModelHelper = modesBannerViewModelHelper;
        Modes = modesBannerViewModelHelper.GetCandidatesOfFavoriteModes();
        MyModeListCommand = new AsyncCommand(modesBannerViewModelHelper.NavigateToMyModeList);
    }

    /// <summary>
    /// Opens the list of the modes.
    /// </summary>
    public IAsyncCommand MyModeListCommand { get; }

    /// <summary>
    /// The modes that can be the favourite.
    /// </summary>
    public IList<MyModeModel> Modes { get; }
}
