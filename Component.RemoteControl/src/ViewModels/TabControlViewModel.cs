using AsyncAwaitBestPractices.MVVM;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Enums;
using Component.RemoteControl.Handlers;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// The tabs of the home screen: which are shown and which is selected first.
/// </summary>
internal class TabControlViewModel : HomeViewChildViewModel
{
    private readonly ITabControlViewModelHelper _tabControlViewModelHelper;

    public TabControlViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, ITabControlViewModelHelper tabControlViewModelHelper, ILogger<TabControlViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
        _tabControlViewModelHelper = tabControlViewModelHelper;
        ProgramSwitchCommand = new AsyncCommand(_tabControlViewModelHelper.NavigateToProgramSelectionPage);
        SelectTabCommand = new Command.Command<Tab>(SelectTab);
    }

    /// <summary>
    /// Shows the tab; the volume tab is the CROS/BiCROS tab when the hearing system has one.
    /// </summary>
    public Component.Contracts.Commands.ICommand<Tab> SelectTabCommand { get; }

    /// <summary>
    /// Opens the program list.
    /// </summary>
    public IAsyncCommand ProgramSwitchCommand { get; }

    /// <summary>
    /// The tab state of the home screen.
    /// </summary>
    public HomeModel HomeModel { get; } = new();

    public override async Task NavigatedTo()
    {
        HomeModel.SetDefaultTabSize();
        HomeModel.IsVolumeTabVisible = true;
        var currentProgram = await ProgramService.GetCurrentProgram();
        HomeModel.ProgramSwitchAvailable = currentProgram is not null;
        HomeModel.CurrentProgramListModel = ProgramService.Programs.FirstOrDefault(program => program.ProgramId == currentProgram?.ProgramID);
        HomeModel.IsCrosBiCrosTabVisible = await _tabControlViewModelHelper.IsCrosBiCrosSupported();
        HomeModel.IsTinnitusTabVisible = await _tabControlViewModelHelper.IsTinnitusSupported();
        HomeModel.IsSoundBalanceTabVisible = await _tabControlViewModelHelper.GetSoundBalanceFeatureStatus() == FeatureStatus.Enabled
                                             && await _tabControlViewModelHelper.IsSoundBalanceSupported();
        HomeModel.IsStreamingTabVisible = await _tabControlViewModelHelper.IsStreamingSupported();
        HomeModel.IsDirectionalHearingTabVisible = await _tabControlViewModelHelper.IsDirectionalHearingSupported();
        HomeModel.TabContent = new TabContent(new TabHandlerClient().ExecuteRule(HomeModel));
    }

    private void SelectTab(Tab tab)
    {
        HomeModel.TabContent = new TabContent(tab == Tab.Volume && HomeModel.IsCrosBiCrosTabVisible ? Tab.CrosBiCros : tab);
    }
}
