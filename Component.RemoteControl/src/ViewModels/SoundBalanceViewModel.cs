using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers.Tab;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// Screen model for the sound balance tab.
/// </summary>
internal class SoundBalanceViewModel : TabViewModel
{
    public SoundBalanceViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, ILogger<SoundBalanceViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
    }
}
