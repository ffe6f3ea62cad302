using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// A part of the home screen that is told when the home screen is shown.
/// </summary>
internal class HomeViewChildViewModel : BaseViewModel
{
    protected HomeViewChildViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, ILogger logger)
        : base(hearingSystemProvider, programService, logger)
    {
    }

    /// <summary>
    /// Called when the home screen is shown.
    /// </summary>
    public virtual Task NavigatedTo()
    {
        return Task.CompletedTask;
    }
}
