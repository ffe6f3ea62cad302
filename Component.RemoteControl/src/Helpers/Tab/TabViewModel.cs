/*
 * Base class for tab view models. It provides no-op navigation and refresh hooks that subclasses
 * override as needed. Each hook returns a completed task, so callers can await any tab the same
 * way. The protected constructor means only subclasses are created, and it passes the provider,
 * program service and logger up to BaseViewModel.
 */
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.Helpers.Tab;

internal class TabViewModel : BaseViewModel, ITabAware
{
    protected TabViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService,
        ILogger logger) : base(hearingSystemProvider, programService, logger)
    {
    }

    public virtual Task OnNavigatedTo()
    {
        return Task.CompletedTask;
    }

    public virtual Task OnNavigatedFrom()
    {
        return Task.CompletedTask;
    }

    public virtual Task Refresh()
    {
        return Task.CompletedTask;
    }
}
