using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// The top banner of the home screen with the brand's digital assistant icon.
/// </summary>
internal class TopBannerViewModel : HomeViewChildViewModel
{
    private readonly ITopBannerViewModelHelper _topBannerViewModelHelper;
    private string? _digitalAssistantIcon;

    public TopBannerViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, ITopBannerViewModelHelper topBannerViewModelHelper, ILogger<TopBannerViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
        _topBannerViewModelHelper = topBannerViewModelHelper;
    }

    /// <summary>
    /// The brand's digital assistant icon, or null when the brand has none.
    /// </summary>
    public string? DigitalAssistantIcon
    {
        get => _digitalAssistantIcon;
        private set => Set(ref _digitalAssistantIcon, value);
    }

    public override async Task NavigatedTo()
    {
        DigitalAssistantIcon = await _topBannerViewModelHelper.GetDigitalAssistantIcon();
    }
}
