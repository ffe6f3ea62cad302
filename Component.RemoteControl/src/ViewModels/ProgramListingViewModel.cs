/*
 * Shows the hearing system's programs, lets the user switch the active one, and lets them rename
 * programs in an edit mode. Each time the page is shown, Setup runs without being awaited: it
 * reads the current program on the master side, copies the service's program list, marks the
 * matching entry and remembers it in _selectedProgram. Tapping a program outside edit mode writes
 * it, logs a tracking event and navigates back; inside edit mode it only moves focus. Saving
 * pushes changed names to the program service. With accessibility on, edit and save are announced
 * to the screen reader after a delay.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using Component.Command;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Accessibility;
using RENBEVIA.Foundation.General;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.ViewModels;

internal class ProgramListingViewModel : BaseViewModel, INavigable, INavigableTo, INavigableFrom
{
    private readonly ITaskService _taskService;
    private readonly IAccessibilityHelper _accessibilityHelper;
    private readonly IFeatureTrackingService _featureTrackingService;
    private readonly INavigationService _navigationService;
    private readonly ISemanticScreenReader _semanticScreenReader;
    private readonly ILocalizationService _localizationService;
    /// <summary>
    /// Set only in Setup. It is used to ignore taps on the already active program and as the focus
    /// target in edit mode.
    /// </summary>
    private ProgramListModel? _selectedProgram;
    private bool _isEditingPrograms;
    /// <summary>
    /// Cleared while a program switch is being written, so the page takes no further input.
    /// </summary>
    private bool _isPageEnabled = true;
    private ObservableCollection<ProgramListModel> _programs = default!;

    /// <summary>
    /// Wait passed to the task service before a screen reader announcement.
    /// </summary>
    private const int accessibilityDelay = 1500;

    public ProgramListingViewModel(
        IHearingSystemProvider hearingSystemProvider,
        ILogger<ProgramListingViewModel> logger,
        IProgramService programService,
        IFeatureTrackingService featureTrackingService,
        ISemanticScreenReader semanticScreenReader,
        ILocalizationService localizationService,
        ITaskService taskService,
        IAccessibilityHelper accessibilityHelper,
        INavigationService navigationService) : base(hearingSystemProvider, programService, logger)
    {
        _taskService = taskService;
        _accessibilityHelper = accessibilityHelper;
        _featureTrackingService = featureTrackingService;
        _navigationService = navigationService;
        _semanticScreenReader = semanticScreenReader;
        _localizationService = localizationService;
        InitializeCommands();
    }

    public ICommand EditProgramsCommand { get; private set; } = default!;
    public IAsyncCommand<ProgramListModel> ProgramChangedCommand { get; private set; } = default!;
    public ICommand SaveProgramsCommand { get; private set; } = default!;
    public ICommand<ProgramListModel> RevertProgramNameCommand { get; private set; } = default!;

    public bool IsEditingPrograms
    {
        get => _isEditingPrograms;
        set => Set(ref _isEditingPrograms, value);
    }

    public bool IsPageEnabled
    {
        get => _isPageEnabled;
        set => Set(ref _isPageEnabled, value);
    }

    public ObservableCollection<ProgramListModel> Programs
    {
        get => _programs;
        set => Set(ref _programs, value);
    }

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Setup is fire-and-forget, so Programs may not be filled yet when navigation completes.
    /// </summary>
    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        Setup().SafeFireAndForget();

        return Task.CompletedTask;
    }

    public Task OnNavigatingFrom(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Leaving while editing ends edit mode without saving. Pending EditableProgramName values are
    /// overwritten by the next Setup.
    /// </summary>
    public Task OnNavigatedFrom(INavigationParameters parameters)
    {
        if (IsEditingPrograms)
        {
            StopEditingPrograms();
        }

        return Task.CompletedTask;
    }

    private void StopEditingPrograms()
    {
        IsEditingPrograms = false;
        ResetFocus();
    }

    private async Task SelectedProgramChanged(ProgramId programId)
    {
        // Tracking is logged only when the write reports success, but the page is re-enabled and
        // navigates back either way.
        IsPageEnabled = false;
        if (await WriteProgram(programId))
        {
            TrackingEventData("RCChange", "ProgramSwitch", programId.ToString());
        }

        IsPageEnabled = true;
        await _navigationService.GoBackAsync();
    }

    private Task<bool> WriteProgram(ProgramId programId)
    {
        return ProgramService.WriteAsync(programId);
    }

    private async Task Setup()
    {
        var programId = await GetProgramId();
        // The new collection holds the same model objects as the service list, so the changes made
        // to them below touch the service's items.
        Programs = new ObservableCollection<ProgramListModel>(ProgramService.Programs);

        foreach (ProgramListModel program in Programs)
        {
            // Each visit resets the editable name to the stored user-defined one and recomputes
            // IsSelected. For example, a current id of 2 selects the entry whose ProgramID byte is
            // 2.
            program.EditableProgramName = program.UserDefinedProgramName;
            program.IsSelected = (int)programId == (byte)program.Program.ProgramID;
            if (program.IsSelected)
            {
                _selectedProgram = program;
            }
        }
    }

    private async Task<ProgramId> GetProgramId()
    {
        // Fallback returned when the read throws an AppBaseException; other exceptions propagate
        // to Setup.
        ProgramId actualProgramId = (ProgramId)0xFF;
        try
        {
            actualProgramId = await ProgramService.GetCurrentProgramIdAsync(HearingSystemProvider.MasterSide);
        }
        catch (AppBaseException ex)
        {
            Logger.LogError(ex, "AppBaseException - GetProgramId()");
        }

        return actualProgramId;
    }

    private void InitializeCommands()
    {
        EditProgramsCommand = new AsyncCommand(OnEditIconClicked);
        SaveProgramsCommand = new AsyncCommand(OnSaveIconClicked);
        ProgramChangedCommand = new AsyncCommand<ProgramListModel>(ProgramChangedClicked);
        RevertProgramNameCommand = new Command.Command<ProgramListModel>(OnRevertIconClicked);
    }

    /// <summary>
    /// Restores the editable name from ProgramName, not from the saved user-defined name, and asks
    /// the view to focus that row.
    /// </summary>
    private static void OnRevertIconClicked(ProgramListModel currentProgram)
    {
        currentProgram.ShouldFocusProgram = true;
        currentProgram.EditableProgramName = currentProgram.ProgramName;
    }

    private async Task OnEditIconClicked(object sender)
    {
        // Does nothing when no programs are loaded; otherwise the first row takes focus.
        if (Programs is null || !Programs.Any())
        {
            return;
        }

        IsEditingPrograms = true;
        Programs[0].ShouldFocusProgram = true;

        // IsEditingPrograms is always true at this point, so the tracked value is "True".
        TrackingEventData("AppSetup", "ProgramNamesEditMode", IsEditingPrograms.ToString(CultureInfo.InvariantCulture));
        if (_accessibilityHelper.IsAccessibilityEnabled())
        {
            await _taskService.Delay(accessibilityDelay);
            var editVoiceOverText = _localizationService.GetLocalizedString("Accessibility_ProgramList_Edit_Feedback");
            _semanticScreenReader.Announce(editVoiceOverText);
        }
    }

    private async Task OnSaveIconClicked(object sender)
    {
        // Edit mode ends and focus clears before the names are saved.
        StopEditingPrograms();
        await SaveEditedProgramNames();
    }

    private async Task ProgramChangedClicked(ProgramListModel programListModel)
    {
        // Null rows, rows without a Program, and the already selected row are ignored.
        if (programListModel is null ||
            programListModel.Program is null ||
            _selectedProgram == programListModel)
        {
            return;
        }

        if (IsEditingPrograms)
        {
            // In edit mode a tap doesn't switch programs; it moves focus back to the selected
            // program.
            SetSelectedProgramForEditing();
        }
        else
        {
            // The byte cast matches the comparison made in Setup.
            await SelectedProgramChanged((ProgramId)(byte)programListModel.Program.ProgramID);
        }
    }

    private async Task SaveEditedProgramNames()
    {
        int numberOfProgramsModified = 0;
        foreach (ProgramListModel program in Programs)
        {
            // Blank or whitespace names are discarded by restoring the saved user-defined name.
            // Such rows aren't counted or sent to the service.
            if (string.IsNullOrWhiteSpace(program.EditableProgramName))
            {
                program.EditableProgramName = string.Empty;
                program.EditableProgramName = program.UserDefinedProgramName;
            }
            else
            {
                // Only a changed name is stored and pushed via UpdatePrograms. For example,
                // renaming two of four programs gives a count of 2.
                if (program.EditableProgramName != program.UserDefinedProgramName)
                {
                    program.UserDefinedProgramName = program.EditableProgramName;
                    ProgramService.UpdatePrograms(program.Program);
                    numberOfProgramsModified++;
                }
            }
        }

        // The announcement needs at least one rename, but the count event is tracked even when the
        // count is 0.
        if (numberOfProgramsModified > 0 && _accessibilityHelper.IsAccessibilityEnabled())
        {
            await _taskService.Delay(accessibilityDelay);
            var saveVoiceOverText = _localizationService.GetLocalizedString("Accessibility_ProgramList_Save_Feedback");
            _semanticScreenReader.Announce(saveVoiceOverText);
        }

        TrackingEventData("AppSetup", "NumberOfProgramNamesModified",
            numberOfProgramsModified.ToString(CultureInfo.InvariantCulture));
    }

    private void SetSelectedProgramForEditing()
    {
        // All rows lose focus first, so only the selected program ends up focused.
        ResetFocus();
        if (_selectedProgram is not null)
        {
            _selectedProgram.ShouldFocusProgram = true;
        }
    }

    private void ResetFocus()
    {
        foreach (ProgramListModel program in Programs)
        {
            program.ShouldFocusProgram = false;
        }
    }

    /// <summary>
    /// Each event carries one name/value pair and is tracked under the ConnectedClinic context.
    /// </summary>
    private void TrackingEventData(string eventType, string eventName, string value)
    {
        var dataTrackingEvent = new DataTrackingEvent(eventType);
        dataTrackingEvent.Add(eventName, value);
        _featureTrackingService.TrackEvent(DataTrackingContext.ConnectedClinic, dataTrackingEvent);
    }
}
