/*
 * Lists four fixed modes for the user to pick, keeping one marked as selected, and applies the
 * choice when the set command runs. On navigation the selection is synced to the stored favourite
 * mode. The command reads the mode active on the master side and writes the chosen mode only if it
 * differs and the service reports no streaming conflict. It then saves the mode as favourite on
 * success, or falls back to the stored favourite on failure. The page navigates back afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.ViewModels;

internal class MyModeListViewModel : BaseViewModel, INavigableTo
{
    private readonly ILocalizationService _localizationService;
    private readonly IAlertService _alertService;
    private readonly INavigationService _navigationService;
    private readonly IMyModeService _myModeService;
    private readonly IExceptionHandler _exceptionHandler;
    private IList<MyModeListModel> _myModes = default!;
    private MyModeListModel? _selectedMode;

    /// <summary>
    /// The base receives null in place of a program service. The mode list is built once here, so
    /// its localized texts are fetched at construction.
    /// </summary>
    public MyModeListViewModel(
        INavigationService navigationService,
        IMyModeService myModeService,
        IHearingSystemProvider hearingSystemProvider,
        ILogger<MyModeListViewModel> logger,
        ILocalizationService localizationService,
        IAlertService alertService,
        IExceptionHandler exceptionHandler) : base(hearingSystemProvider, null, logger)
    {
        _navigationService = navigationService;
        _myModeService = myModeService;
        _localizationService = localizationService;
        _alertService = alertService;
        _exceptionHandler = exceptionHandler;

        SetMyModeCommand = new Command.Command(OnSetMyModeClicked);

        MyModes = GetModes();
    }

    public ICommand SetMyModeCommand { get; }

    public MyModeListModel? SelectedMode
    {
        get => _selectedMode;
        // A null value is ignored, so the selection can't be cleared. When Set reports a change,
        // IsSelected is cleared on the previous item and set on the new one, so the flag moves
        // with the selection.
        set
        {
            if (value is null)
            {
                return;
            }

            var prevSelectedItem = _selectedMode;
            if (Set(ref _selectedMode, value))
            {
                if (prevSelectedItem is not null)
                {
                    prevSelectedItem.IsSelected = false;
                }

                value.IsSelected = true;
            }
        }
    }

    public IList<MyModeListModel> MyModes
    {
        get => _myModes;
        set => Set(ref _myModes, value);
    }

    private async void OnSetMyModeClicked(object obj)
    {
        // The streaming check's early return leaves only this wrapped block, so navigating back
        // below still runs.
        await _exceptionHandler.SafeHandleHaExceptions(async () =>
        {
            var currentMode = await _myModeService.GetAsync(HearingSystemProvider.MasterSide);
            // A null selection, or one equal to the active mode, skips all writes.
            if (SelectedMode is not null && currentMode != SelectedMode.MyMode)
            {
                var modeLimitations =
                    await _myModeService.CanBeEnabledAsync();
                if (modeLimitations == ModeLimitations.ImmediateStreamingPossiblyOngoing)
                {
                    await ShowStreamingOngoingDialog("MyMode_OngoingStreaming_Error_Text");
                    return;
                }

                // A successful write is also stored as favourite. A failed one reselects the
                // stored favourite, so the list doesn't show a mode that wasn't applied.
                if (await _myModeService.WriteAsync(SelectedMode.MyMode))
                {
                    await _myModeService.SetFavoriteMode(SelectedMode.MyMode);
                }
                else
                {
                    await UpdateFavoriteState();
                }
            }
        }, nameof(OnSetMyModeClicked));

        await _navigationService.GoBackAsync();
    }

    private async Task UpdateFavoriteState()
    {
        var favMode =
            await _myModeService.GetFavoriteMode();
        // If the favourite isn't one of the four listed modes, FirstOrDefault gives null, which
        // the setter ignores, so the previous selection stays.
        SelectedMode = MyModes.FirstOrDefault(x => x.MyMode == favMode);
    }

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public async Task OnNavigatedTo(INavigationParameters parameters)
    {
        await UpdateFavoriteState();
    }

    /// <summary>
    /// Order here is display order. Each entry pairs a setting value with a localized title and
    /// description and two strings for its active and passive states. Silent is shown with the
    /// Comfort texts.
    /// </summary>
    private List<MyModeListModel> GetModes()
    {
        return new List<MyModeListModel>
        {
            new(
                TemporaryHearingInstrumentSetting.Music,
                _localizationService.GetLocalizedString("MyMode_Music_Title"),
                _localizationService.GetLocalizedString("MyMode_Music_Description"),
                "music_mode_active",
                "music_mode_passive"),
            new(
                TemporaryHearingInstrumentSetting.Active,
                _localizationService.GetLocalizedString("MyMode_Active_Title"),
                _localizationService.GetLocalizedString("MyMode_Active_Description"),
                "active_mode_active",
                "active_mode_passive"),
            new(
                TemporaryHearingInstrumentSetting.Silent,
                _localizationService.GetLocalizedString("MyMode_Comfort_Title"),
                _localizationService.GetLocalizedString("MyMode_Comfort_Description"),
                "silent_mode_active",
                "silent_mode_passive"),
            new(
                TemporaryHearingInstrumentSetting.Relax,
                _localizationService.GetLocalizedString("MyMode_Relax_Title"),
                _localizationService.GetLocalizedString("MyMode_Relax_Description"),
                "relax_mode_active",
                "relax_mode_passive")
        };
    }

    private Task<bool> ShowStreamingOngoingDialog(string message)
    {
        Logger.LogInformation("CheckStreamingOnGoing stream Ongoing");
        message =
            _localizationService.GetLocalizedString(message);
        var title = _localizationService.GetLocalizedString("UnavailableStreaming_Error_Title");
        var negativeButtonText = _localizationService.GetLocalizedString("Ok");
        // The alert's bool result is returned, but the caller only awaits it and ignores the
        // value.
        return _alertService.CreateAlert(message, title, negativeButtonText, null, "");
    }
}
