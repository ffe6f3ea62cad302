/*
 * Backs a hearing-aid volume screen with either one slider per side or one common slider that
 * drives both sides together. On navigation or connection changes, it reads from the query handler
 * whether split adjustment is shown and enabled, each side's maximum and current volume, and
 * whether each side is available. Slider commands send the bound value through the commands
 * handler, and the events handler pushes device-side volume changes back into the same properties.
 * The Left and Right properties are the only stored state. The Common properties are derived from
 * them by master side, so each per-side setter also raises change notifications for its Common
 * counterpart.
 */
using System;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using IAsyncCommand = AsyncAwaitBestPractices.MVVM.IAsyncCommand;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Constants;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.Helpers.Tab;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Accessibility;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using static Component.RemoteControl.Constants.InternalConfigurationKeys;
using static System.Globalization.CultureInfo;

namespace Component.RemoteControl.ViewModels
{
    /// <summary>
    /// Inherits HearingSystemProvider, Logger and the Refresh/OnNavigatedTo lifecycle from
    /// TabViewModel.
    /// </summary>
    class VolumeViewModel : TabViewModel
    {
        private readonly IVolumeViewModelHelper _volumeViewModelHelper;
        private readonly IVolumeCommandsHandler _volumeCommandsHandler;
        private readonly IVolumeQueryHandler _volumeQueryHandler;
        private readonly IFeatureAvailabilityService _featureAvailabilityService;
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Whether the two sides are adjusted separately. It is restored from saved configuration
        /// or the device, and it is forced to false whenever splitting is not offered.
        /// </summary>
        private bool _adjustIndependentlyEnabled;
        private bool _adjustIndependentlyIsVisible;
        private int _leftMaxVolumeLeft;
        private int _leftSliderValue;
        private int _rightMaxVolumeRight;
        private int _rightSliderValueRight;
        private bool _isVolumeControlWavesAvailable;
        private bool _isRightSliderEnabled;
        private bool _isLeftSliderEnabled;
        private readonly ISemanticScreenReader _semanticScreenReader;
        private readonly ILocalizationService _localizationService;
        
        public IAsyncCommand LeftSliderValueChangedCommand { get; private set; }
        public IAsyncCommand RightSliderValueChangedCommand { get; private set; }
        public IAsyncCommand CommonSliderValueChangedCommand { get; private set; }
        public ICommand AdjustIndependentCommand { get; private set; }
        public IAsyncCommand OpenDebugCommand { get; private set; }


        public bool AdjustIndependentlyEnabled
        {
            get => _adjustIndependentlyEnabled;
            set => Set(ref _adjustIndependentlyEnabled, value);
        }
        
        public bool AdjustIndependentlyIsVisible
        {
            get => _adjustIndependentlyIsVisible;
            set => Set(ref _adjustIndependentlyIsVisible, value);
        }

        /// <summary>
        /// Besides its own notification, this raises CommonSliderMaxValue, because that value is
        /// read from this property when the master side is Left.
        /// </summary>
        public int LeftMaxValue
        {
            get => _leftMaxVolumeLeft;
            set
            {
                Set(ref _leftMaxVolumeLeft, value);
                OnPropertyChanged(nameof(CommonSliderMaxValue));
            }
        }

        /// <summary>
        /// Also notifies CommonSliderValue, so a common slider bound to the master side follows
        /// volume changes reported for that side.
        /// </summary>
        public int LeftSliderValue
        {
            get=> _leftSliderValue; 
            set 
            { 
                Set(ref _leftSliderValue, value);
                OnPropertyChanged(nameof(CommonSliderValue));
            }
        }

        /// <summary>
        /// Raises IsCommonSliderEnabled too, since the common slider's enabled state mirrors the
        /// master side's flag.
        /// </summary>
        public bool IsLeftSliderEnabled
        {
            get => _isLeftSliderEnabled;
            set
            {
                Set(ref _isLeftSliderEnabled, value);
                OnPropertyChanged(nameof(IsCommonSliderEnabled));
            }
        }

        /// <summary>
        /// Right-side counterpart of LeftMaxValue. It feeds CommonSliderMaxValue when the master
        /// side is not Left.
        /// </summary>
        public int RightMaxValue
        {
            get => _rightMaxVolumeRight;
            set
            {
                Set(ref _rightMaxVolumeRight, value);
                OnPropertyChanged(nameof(CommonSliderMaxValue));
            }
        }

        public int RightSliderValue
        {
            get=> _rightSliderValueRight; 
            set
            {
                Set(ref _rightSliderValueRight, value);
                OnPropertyChanged(nameof(CommonSliderValue));
            }
        }

        public bool IsRightSliderEnabled
        {
            get => _isRightSliderEnabled;
            set
            {
                Set(ref _isRightSliderEnabled, value);
                OnPropertyChanged(nameof(IsCommonSliderEnabled));
            }
        }

        /// <summary>
        /// Filled once per navigation from the feature availability service; nothing else in this
        /// class writes it.
        /// </summary>
        public bool IsVolumeControlWavesAvailable
        {
            get => _isVolumeControlWavesAvailable;
            private set => Set(ref _isVolumeControlWavesAvailable, value);
        }

        /// <summary>
        /// This is used when adjusting the volume of both sides together. The master side slider will be used and the value copied to the other side slider.
        /// </summary>
        public int CommonSliderMaxValue => HearingSystemProvider.MasterSide == Side.Left ? LeftMaxValue : RightMaxValue;
        /// <summary>
        /// This is used when adjusting the volume of both sides together. The master side slider will be used and the value copied to the other side slider.
        /// </summary>
        public int CommonSliderValue
        {
            // Any master side other than Left falls through to the right slider, here and in the
            // setter.
            get => HearingSystemProvider.MasterSide == Side.Left ? LeftSliderValue : RightSliderValue;
            set
            {
                // Only the master side's stored value changes here. The non-master side keeps its
                // previous value until a volume event or refresh updates it.
                if (HearingSystemProvider.MasterSide == Side.Left)
                {
                    LeftSliderValue = value;
                }
                else
                {
                    RightSliderValue = value;
                }
            }
        }
        /// <summary>
        /// This is used when adjusting the volume of both sides together. The master side slider will be used and the value copied to the other side slider.
        /// </summary>
        public bool IsCommonSliderEnabled => HearingSystemProvider.MasterSide == Side.Left ? IsLeftSliderEnabled : IsRightSliderEnabled;

        /// <summary>
        /// The events handler is not stored; the constructor only assigns its two callbacks, so
        /// device events later reach HandleConnectionStateChange and UpdateSliderUi.
        /// </summary>
        public VolumeViewModel(IHearingSystemProvider hearingSystemProvider,
            ILogger<VolumeViewModel> logger,
            IProgramService programService,
            IVolumeViewModelHelper volumeViewModelHelper,
            IFeatureAvailabilityService featureAvailabilityService,
            IVolumeCommandsHandler volumeCommandsHandler,
            IVolumeEventsHandler volumeEventsHandler,
            IVolumeQueryHandler volumeQueryHandler,
            ISemanticScreenReader semanticScreenReader, 
            ILocalizationService localizationService,
            IConfigurationService configurationService) : base(hearingSystemProvider, programService, logger)

        {
            _volumeViewModelHelper = volumeViewModelHelper;
            _featureAvailabilityService = featureAvailabilityService;
            _volumeCommandsHandler = volumeCommandsHandler;
            _volumeQueryHandler = volumeQueryHandler;
            _semanticScreenReader = semanticScreenReader;
            _localizationService = localizationService;
            // Commands exist before the view binds, and defaults give both sliders a range and
            // position until the first Refresh replaces them with device values.
            InitializeCommands();
            SetDefaultSliderValues();
            volumeEventsHandler.HandleConnectionStateChange = HandleConnectionStateChange;
            volumeEventsHandler.VolumeChanged = UpdateSliderUi;
            _configurationService = configurationService;
        }

        /// <summary>
        /// Checks wave availability on every navigation, then performs a full Refresh.
        /// </summary>
        public override async Task OnNavigatedTo()
        {
            IsVolumeControlWavesAvailable = await _featureAvailabilityService.IsVolumeControlWavesAvailable();
            await Refresh();
        }

        /// <summary>
        /// The order is visibility first, then maxima, then values, then availability, so each
        /// slider's range is assigned before its position. Each step is awaited in turn.
        /// </summary>
        public override async Task Refresh()
        {
            await SetAdjustIndependentAsync();
            await SetSliderMaxValue();
            await SetSliderValuesAsync();
            await SetSliderAvailabilityAsync();
        }

        /// <summary>
        /// On disconnect only the split-adjustment state is recomputed. The sliders keep their last
        /// maxima, values and enabled flags.
        /// </summary>
        public async Task HandleConnectionStateChange(bool isConnected)
        {
            await SetAdjustIndependentAsync();
            if (isConnected)
            {
                await SetSliderMaxValue();
                await SetSliderValuesAsync();
                await SetSliderAvailabilityAsync();
            }
        }
        

        private void InitializeCommands()
        {
            LeftSliderValueChangedCommand = new AsyncCommand(LeftSliderValueChangedCommandExecute);
            RightSliderValueChangedCommand = new AsyncCommand(RightSliderValueChangedCommandExecute);
            CommonSliderValueChangedCommand = new AsyncCommand(CommonSliderValueChangedCommandExecute);
            AdjustIndependentCommand = new Command.Command(AdjustIndependentCommandExecute);
            OpenDebugCommand = new AsyncCommand(OpenDebugCommandExecute);
        }

        private Task LeftSliderValueChangedCommandExecute()
        {
            return SetVolume(LeftSliderValue, ReceiverSide.Left);
        }

        private Task RightSliderValueChangedCommandExecute()
        {
            return SetVolume(RightSliderValue, ReceiverSide.Right);
        }

        /// <summary>
        /// Sends the master side's value with ReceiverSide.Both, so both devices receive a single
        /// volume. For example, a master value of 7 writes 7 to left and right.
        /// </summary>
        private Task CommonSliderValueChangedCommandExecute()
        {
            return SetVolume(CommonSliderValue, ReceiverSide.Both);
        }

        /// <summary>
        /// Tracking is recorded only when the write handler returns true. A failed write leaves the
        /// slider at the value the user dragged to.
        /// </summary>
        private async Task SetVolume(int volume, ReceiverSide receiverSide)
        {
            var write = await _volumeCommandsHandler.WriteVolumeAsync(volume, receiverSide);
            if (write)
            {
                await _volumeViewModelHelper.TrackVolumeChanged(volume, receiverSide).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Flips the mode, announces the new state to the screen reader, saves the choice, and
        /// sends a tracking event.
        /// </summary>
        private void AdjustIndependentCommandExecute(object arg)
        {
            AdjustIndependentlyEnabled = !AdjustIndependentlyEnabled;

            if (AdjustIndependentlyEnabled)
            {
                var result = _localizationService.GetLocalizedString("Accessibility_Split_VolumeSlider_Feedback");
                _semanticScreenReader.Announce(result);
            }
            else
            {
                var result = _localizationService.GetLocalizedString("Accessibility_Merge_VolumeSlider_Feedback");
                _semanticScreenReader.Announce(result);
            }
            
            // The save is not awaited, so the UI and screen reader update without waiting for
            // storage. The stored value is what SetAdjustIndependentlyEnabled prefers on later
            // refreshes.
            _ = _configurationService.SetConfiguration(AdjustIndependentlyKey, AdjustIndependentlyEnabled);

            // InvariantCulture makes the tracked value the plain "True" or "False" regardless of
            // device language.
            _volumeViewModelHelper.TrackingEventData("AppSetup", "VolumeDecoupleAction", AdjustIndependentlyEnabled.ToString(InvariantCulture));
        }

        /// <summary>
        /// Both the feature flag and the device capability must be true for the toggle to be shown.
        /// Otherwise it is hidden and split mode is switched off in memory, without changing the
        /// saved preference.
        /// </summary>
        private async Task SetAdjustIndependentAsync()
        {
            var isAllowed = await _featureAvailabilityService.IsUserAllowedToAdjustIndependently();
            var canAdjustIndependently = await _volumeQueryHandler.CanAdjustIndependentlyAsync();

            if (isAllowed
                && canAdjustIndependently)
            {
                AdjustIndependentlyIsVisible = true;
                await SetAdjustIndependentlyEnabled();
            }
            else
            {
                AdjustIndependentlyIsVisible = false;
                AdjustIndependentlyEnabled = false;
            }
            Logger.LogInformation("Feature: {IsUserAllowedToAdjustIndependently} CanAdjust: {CanAdjustIndependently} IsVisible: {AdjustIndependentlyIsVisible} Enabled: {AdjustIndependentlyEnabled}", isAllowed, canAdjustIndependently, AdjustIndependentlyIsVisible, AdjustIndependentlyEnabled);
        }

        /// <summary>
        /// A saved user choice wins. Only when none exists is the device asked whether the master
        /// side is decoupled.
        /// </summary>
        private async Task SetAdjustIndependentlyEnabled()
        {
            var containsConfiguration = await _configurationService.ContainsConfiguration<bool>(AdjustIndependentlyKey);

            if (containsConfiguration)
            {
                AdjustIndependentlyEnabled = await _configurationService.GetConfiguration<bool>(AdjustIndependentlyKey);
            }
            else
            {
                AdjustIndependentlyEnabled = await _volumeQueryHandler.IsDecoupledAsync(HearingSystemProvider.MasterSide);
            }
        }

        /// <summary>
        /// Uses the query handler's default maximum and volume for both sides and enables both
        /// sliders. These are the values shown before any device query succeeds.
        /// </summary>
        private void SetDefaultSliderValues()
        {
            LeftMaxValue = _volumeQueryHandler.DefaultMaxVolumeValue;
            RightMaxValue = _volumeQueryHandler.DefaultMaxVolumeValue;

            LeftSliderValue = _volumeQueryHandler.DefaultVolumeValue;
            RightSliderValue = _volumeQueryHandler.DefaultVolumeValue;

            IsLeftSliderEnabled = true;
            IsRightSliderEnabled = true;
        }

        /// <summary>
        /// A failed query for a side is skipped, so that side keeps its previous maximum, initially
        /// the default.
        /// </summary>
        private async Task SetSliderMaxValue()
        {
            foreach (var side in HearingSystemProvider.Sides)
            {
                var result = await _volumeQueryHandler.GetMaximalPositionAsync(side);
                if (result.IsSuccessful)
                {
                    UpdateSliderMaxUi(result.Value, side);
                }
            }
        }

        /// <summary>
        /// As with maxima, a failed volume read leaves the current slider value untouched.
        /// </summary>
        private async Task SetSliderValuesAsync()
        {
            foreach (var side in HearingSystemProvider.Sides)
            {
                var result = await _volumeQueryHandler.GetVolumeAsync(side);
                if (result.IsSuccessful)
                {
                    UpdateSliderUi(result.Value, side);
                }
            }
        }

        /// <summary>
        /// Unlike the value queries, this returns a plain bool, so every side in Sides gets its
        /// enabled flag overwritten on each pass.
        /// </summary>
        private async Task SetSliderAvailabilityAsync()
        {
            foreach (var side in HearingSystemProvider.Sides)
            {
                var isAvailable = await _volumeQueryHandler.IsAvailableAsync(side);
                UpdateSliderOpacity(isAvailable, side);
            }
        }

        /// <summary>
        /// Routes a value to the property for its side. Any Side value other than Left or Right is
        /// ignored, and the same holds for the two methods below.
        /// </summary>
        private void UpdateSliderMaxUi(int sliderValue, Side side)
        {
            switch (side)
            {
                case Side.Left:
                    LeftMaxValue = sliderValue;
                    break;
                case Side.Right:
                    RightMaxValue = sliderValue;
                    break;
            }
            
        }

        /// <summary>
        /// Also assigned to the events handler's VolumeChanged, so device-reported volumes update
        /// the sliders and, through the setters, the common slider.
        /// </summary>
        private void UpdateSliderUi(int value, Side side)
        {
            switch (side)
            {
                case Side.Left:
                    LeftSliderValue = value;
                    break;
                case Side.Right:
                    RightSliderValue = value;
                    break;
            }
        }

        /// <summary>
        /// Despite the name, this sets the enabled flags, which the view binds for each side and,
        /// through IsCommonSliderEnabled, for the common slider.
        /// </summary>
        private void UpdateSliderOpacity(bool isAvailable, Side side)
        {
            switch (side)
            {
                case Side.Left:
                    IsLeftSliderEnabled = isAvailable;
                    break;
                case Side.Right:
                    IsRightSliderEnabled = isAvailable;
                    break;
            }
        }
        
        /// <summary>
        /// Delegates entirely to the commands handler; the view model keeps no state for the debug
        /// page.
        /// </summary>
        private Task OpenDebugCommandExecute()
        {
            return _volumeCommandsHandler.OpenDebugPage();
        }
    }
}
