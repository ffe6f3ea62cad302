/*
 * Fetches equalizer settings by id, shows an update notice, writes the selected program and then
 * writes four band values to the hearing system. The BLE system is used when it exists and every
 * side is connected; otherwise the ARC system is used. After the writes, a five-second one-shot
 * timer closes the notice. When the connection state is not Connected, the user is asked to
 * confirm the new sound, and a No answer re-applies the same settings. On success a success dialog
 * is shown, the apply status is posted, and SuccessfullyApplied is raised if that post succeeds.
 * The fields carry the settings, id, bands and color mapping from the first call to the timer
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Enums;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Http.Services.HttpManager;
using Component.Telecare.Chat.Helper;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using RENBEVIA.Foundation.TaskExtension;
using ConnectionStatus = RENBEVIA.Foundation.Bluetooth.Abstractions.Models.ConnectionStatus;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using ITimer = Component.Contracts.ITimer;

namespace Component.Telecare.Chat.Services
{
    public class ApplyFourBandEqualizerSettingsService:IApplyFourBandEqualizerSettingsService
    {
        private readonly IEqualizerSettingsRepository _equalizerSettingsRepository;
        private readonly IWriteProgramService _writeProgramService;
        private readonly IConnectionStateProvider _connectionStateProvider;
        private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
        private readonly IArcHearingSystemProvider _arcHearingSystemProvider;
        private readonly IProgramUtilities _programUtilities;
        private readonly IDialogService _dialogService;
        private readonly ILocalizationService _localizationService;
        private readonly IBrandingService _brandingService;
        private readonly ILogger<ApplyFourBandEqualizerSettingsService> _logger;
        private readonly ITimer _timer;
        /// <summary>
        /// Set per brand in GetColorMapping and read by the confirmation and success dialogs, so it
        /// must be assigned before the timer fires.
        /// </summary>
        private IColorMapping _colorMapping;
        /// <summary>
        /// Cached together with _cachedSettingsUuid so the timer callback, which gets no arguments
        /// of its own, can finish the flow for the settings that were just written.
        /// </summary>
        private EqualizerSettings _cachedEqualizerSettings;
        private string _cachedSettingsUuid;
        /// <summary>
        /// Mutable because SendFourBandEqualizerCommands may replace it with normalised values
        /// before writing.
        /// </summary>
        private EqualizerBands _fourBand;
        

        public ApplyFourBandEqualizerSettingsService(IEqualizerSettingsRepository equalizerSettingsRepository, IWriteProgramService writeProgramService, IConnectionStateProvider connectionStateProvider, IBleHearingSystemProvider bleHearingSystemProvider, IArcHearingSystemProvider arcHearingSystemProvider, IProgramUtilities programUtilities, IDialogService dialogService, ILocalizationService localizationService, ITimerFactory timerFactory, IBrandingService brandingService, ILogger<ApplyFourBandEqualizerSettingsService> logger)
        {
            _equalizerSettingsRepository = equalizerSettingsRepository;
            _writeProgramService = writeProgramService;
            _connectionStateProvider = connectionStateProvider;
            _bleHearingSystemProvider = bleHearingSystemProvider;
            _arcHearingSystemProvider = arcHearingSystemProvider;
            _programUtilities = programUtilities;
            _dialogService = dialogService;
            _localizationService = localizationService;
            _brandingService = brandingService;
            _logger = logger;
            // One timer is fetched here and reused for every apply; its Elapsed handler is
            // attached on each start and detached in StopTimer.
            _timer = timerFactory.GetTimer();
        }

        /// <summary>
        /// Raised with the formatted update message, and only after the backend accepts the apply
        /// status.
        /// </summary>
        public event Action<string> SuccessfullyApplied;

        public async Task ApplyEqualizerSettingsAsync(string settingsUuid)
        {
            // The color mapping is resolved again on every call, before any dialog that uses it
            // can appear.
            await GetColorMapping();
            var equalizerSettingsWrapper = await _equalizerSettingsRepository.GetEqualizerSettingsAsync(settingsUuid);
            // Any non-success result state skips validation and shows an error dialog whose texts
            // come from HttpErrorCodeMapper.
            if(equalizerSettingsWrapper.ResultState == HttpOperationResultState.Success)
            {
                var equalizerSettings = equalizerSettingsWrapper.EqualizerSettings;
                // Invalid settings only produce an information dialog: nothing is written, nothing
                // is cached and no timer starts.
                if (equalizerSettings.Valid)
                {
                    await ApplyNewEqualizerSettingsAndAskForConfirmation(equalizerSettings, settingsUuid);
                }
                else
                {
                    var okText = _localizationService.GetLocalizedString(LocalizationKeys.Ok);
                    var dialog = _dialogService.CreateDialog()
                        .WithTitle(_localizationService.GetLocalizedString(LocalizationKeys.RemoteTuningInvalidSettingsTitle))
                        .WithMessage(_localizationService.GetLocalizedString(LocalizationKeys.RemoteTuningInvalidSettingsMessage))
                        .WithConfirmButtonText(okText)
                        .WithPopup(PopupType.ActionAndDecline)
                        .Build();  
                    await _dialogService.ShowDialog(dialog);
                }
            }
            else
            {
                await ShowErrorDialog(HttpErrorCodeMapper.ErrorCodeToMessageMapping.GetValueOrDefault(equalizerSettingsWrapper.ResultState));
            }
        }

        private async Task GetColorMapping()
        {
            var brandInfo = await _brandingService.GetBrandInfo();
            var brandDisplayId = (BrandDisplayId)brandInfo.DisplayId;
            IColorPalette colorPalette = await _brandingService.GetColorPalette();
            if (brandDisplayId == BrandDisplayId.Evvidor)
            {
                _colorMapping = new EvvidorColorMapping(colorPalette);
            }
            else
            {
                _colorMapping = new DefaultColorMapping(colorPalette);
            }
        }   
        /// <summary>
        /// The order matters: write first, then cache, then start the timer, because the timer
        /// callback reads the cached fields.
        /// </summary>
        private async Task ApplyNewEqualizerSettingsAndAskForConfirmation(EqualizerSettings equalizerSettings, string settingsUuid)
        {
            await ApplyFourBandEqualizerCommands(equalizerSettings);
            _cachedEqualizerSettings = equalizerSettings;
            _cachedSettingsUuid = settingsUuid;
            ConfigureAndStartTimer();
        }

        private async Task ApplyFourBandEqualizerCommands(EqualizerSettings equalizerSettings)
        {
            // The notice is awaited before the program write starts, and it stays open until
            // ProcessAfterApplyingNewSettings cancels the current dialog.
            await ShowProgramUpdatingNotificationDialog(equalizerSettings.ProgramSlot);
            // The band write follows whatever value the program write returns.
            await SendProgramCommand(equalizerSettings);
            _fourBand = new EqualizerBands(equalizerSettings.Band1, equalizerSettings.Band2, equalizerSettings.Band3, equalizerSettings.Band4);
            SendFourBandEqualizerCommands();
        }

        private async Task ShowProgramUpdatingNotificationDialog(int programSlot)
        {
            var dialog = _dialogService.CreateDialog()
                .WithTitle(_localizationService.GetLocalizedString(LocalizationKeys.AudiologistProgramUpdateTitle) + " " + _programUtilities.GetProgramName(programSlot))
                .WithMessage(_localizationService.GetLocalizedString(LocalizationKeys.AudiologistProgramUpdateSubTitle))
                .WithPopup(PopupType.DismissAndCancel)
                .WithFontFamilyAndIcon("TelecareCoreFontIcons", "\ue124")
                .WithConfirmButtonText(_localizationService.GetLocalizedString(LocalizationKeys.Ok))
                .Build();
            await _dialogService.ShowCancelableConfirmDialog(dialog);
        }

        private Task<bool> SendProgramCommand(EqualizerSettings equalizerSettings)
        {
            var programId = _programUtilities.GetProgramId(equalizerSettings.ProgramSlot);
            return _writeProgramService.WriteProgramAsync(programId);
        }

        private void SendFourBandEqualizerCommands()
        {
            // When the connection state is not Connected, each band goes through ToBandValue
            // before writing. The normalised values also stay in _fourBand, so a later re-apply
            // rebuilds the bands from the settings first.
            if (_connectionStateProvider.ConnectionState != ConnectionState.Connected)
            {
                _fourBand = GetNormalisedFourBandValues(_fourBand);
            }
            try
            {
                // BLE is chosen only when a BLE system exists and every side reports Connected. If
                // neither system exists, nothing is written and nothing is logged.
                if (_bleHearingSystemProvider.BleHearingSystem != null && IsBluetoothConnected())
                {
                    // The write is started without being awaited, so the surrounding catch only
                    // sees exceptions raised while starting it.
                    _bleHearingSystemProvider.BleHearingSystem.FourBandEqualizer().WriteAsync(_fourBand, System.Threading.CancellationToken.None).AsFireAndForget();
                }
                else if(_arcHearingSystemProvider.ArcHearingSystem != null)
                {
                    _arcHearingSystemProvider.ArcHearingSystem.FourBandEqualizer().WriteAsync(_fourBand, System.Threading.CancellationToken.None).AsFireAndForget();
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, exception.Message);
            }
        }
        
        /// <summary>
        /// All returns true for an empty Sides collection, so a BLE system with no sides still
        /// counts as connected.
        /// </summary>
        private bool IsBluetoothConnected() => _bleHearingSystemProvider.BleHearingSystem.Sides.All(s => _bleHearingSystemProvider.BleHearingSystem.DeviceState().GetConnectionStatus(s) == ConnectionStatus.Connected);
        
        private static EqualizerBands GetNormalisedFourBandValues(EqualizerBands fourBand) => new(fourBand.Band1.ToBandValue(), fourBand.Band2.ToBandValue(), fourBand.Band3.ToBandValue(), fourBand.Band4.ToBandValue());

        private void ConfigureAndStartTimer()
        {
            // The interval is 5000 ms, and AutoReset false makes the timer fire once per start.
            _timer.Interval = 5000;
            _timer.AutoReset = false;
            _timer.Elapsed += OnApplyFourBandEqualizerCommands;
            _timer.Start();
        }

        /// <summary>
        /// The handler is async void because it handles an event. It stops the timer and
        /// unsubscribes before showing any dialog, so a re-apply can attach exactly one handler
        /// again.
        /// </summary>
        private async void OnApplyFourBandEqualizerCommands(object sender, System.Timers.ElapsedEventArgs e)
        {
            StopTimer();
            await ProcessAfterApplyingNewSettings(_cachedEqualizerSettings, _cachedSettingsUuid).ConfigureAwait(false);
        }

        private void StopTimer()
        {
            _timer.Stop();
            _timer.Elapsed -= OnApplyFourBandEqualizerCommands;
        }

        private async Task ProcessAfterApplyingNewSettings(EqualizerSettings equalizerSettings, string settingsUuid)
        {
            // Closes the program update notice that was left open by
            // ShowProgramUpdatingNotificationDialog.
            await _dialogService.CancelCurrentDialog();
            // Confirmation is asked only when the connection state is not Connected; a connected
            // system goes straight to the success path.
            if (_connectionStateProvider.ConnectionState != ConnectionState.Connected)
            {
                var confirmationDialog = _dialogService.CreateDialog()
                    .WithMessage(_localizationService.GetLocalizedString(LocalizationKeys.AudiologistConfirmationTuneSubTilte))
                    .WithTitle(_localizationService.GetLocalizedString(LocalizationKeys.AudiologistConfirmationToneTitle))
                    .WithConfirmButtonText(_localizationService.GetLocalizedString(LocalizationKeys.Yes))
                    .WithCancelButtonText(_localizationService.GetLocalizedString(LocalizationKeys.No))
                    .WithPopup(PopupType.DismissAndCancel)
                    .WithFontFamilyAndIcon("TelecareCoreFontIcons", "\ue116")
                    .WithFontColor(_colorMapping.FourBandEqConfirmationIconColor)
                    .Build();
                // Yes leads to the success path. No re-runs the write, the notice and the timer
                // with the same cached settings, so this loop repeats until the user confirms.
                if (await _dialogService.ShowDialog(confirmationDialog))
                {                    
                    await ShowSuccessDialogAndSendStatusToBackendAsync(settingsUuid, equalizerSettings.ProgramSlot).ConfigureAwait(false);
                }
                else
                {
                    await OnReApplyingEqualizerSettingsClicked(equalizerSettings, settingsUuid);
                }
            }
            else
            {
                await ShowSuccessDialogAndSendStatusToBackendAsync(settingsUuid, equalizerSettings.ProgramSlot).ConfigureAwait(false);
            }
        }

        private async Task ShowSuccessDialogAndSendStatusToBackendAsync(string settingsUuid, int programSlot)
        {
            await ShowSuccessDialog();
            var updateMessageFormat = _localizationService.GetLocalizedString(LocalizationKeys.RemoteFittingUpdateMessage);
            // The program name fills {0} and an empty string fills {1}, using invariant culture.
            var updateMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, updateMessageFormat, _programUtilities.GetProgramName(programSlot),"");
            var result = await _equalizerSettingsRepository.PostEqualizerSettingsApplyStatusAsync(settingsUuid, updateMessage);
            if (result.ResultState == HttpOperationResultState.Success)
            {                
                SuccessfullyApplied?.Invoke(updateMessage);
            }
        }

        private async Task ShowSuccessDialog()
        {
            // Closes any dialog still open, for example the notice in the connected branch, which
            // was already cancelled once before this call.
            await _dialogService.CancelCurrentDialog();
            var dialog = _dialogService.CreateDialog()
                .WithTitle(_localizationService.GetLocalizedString(LocalizationKeys.AudiologistUpdateSuccessfulTitle))
                .WithMessage(_localizationService.GetLocalizedString(LocalizationKeys.AudiologistUpdateSuccessfulSubTitle))
                .WithFontFamilyAndIcon("TelecareCoreFontIcons", "\ue125")
                .WithFontColor(_colorMapping.FourBandEqSuccessIconColor)
                .WithConfirmButtonText(_localizationService.GetLocalizedString(LocalizationKeys.Ok))
                .WithPopup(PopupType.DismissAndCancel)
                .Build();
            // The success dialog closes by itself after three seconds.
            await _dialogService.ShowAutoTimeoutDialog(dialog, TimeSpan.FromSeconds(3));
        }

        private async Task OnReApplyingEqualizerSettingsClicked(EqualizerSettings equalizerSettings, string settingsUuid)
        {
            await ApplyNewEqualizerSettingsAndAskForConfirmation(equalizerSettings, settingsUuid);
        }

        /// <summary>
        /// Title and message are localization keys taken from the mapping and shown with a
        /// cancel-only popup.
        /// </summary>
        private async Task ShowErrorDialog(ErrorMessageMapping errorMessageMapping)
        {
            var dialog = _dialogService.CreateDialog()
                .WithTitle(_localizationService.GetLocalizedString(errorMessageMapping.Title))
                .WithMessage(_localizationService.GetLocalizedString(errorMessageMapping.Message))
                .WithPopup(PopupType.Cancel)
                .Build();
            await _dialogService.ShowDialog(dialog);
        }

    }
}
