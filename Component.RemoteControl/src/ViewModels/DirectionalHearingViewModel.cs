using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers.Tab;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// Screen model for the directional hearing tab.
/// </summary>
internal class DirectionalHearingViewModel : TabViewModel
{
    public DirectionalHearingViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, ILogger<DirectionalHearingViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
    }
}
