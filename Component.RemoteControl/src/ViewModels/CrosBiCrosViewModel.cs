using AsyncAwaitBestPractices.MVVM;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers.Tab;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// Screen model for the CROS/BiCROS tab: the hearing aid's volume and the CROS transmitter's volume.
/// </summary>
internal class CrosBiCrosViewModel : TabViewModel
{
    private readonly IExceptionHandler _exceptionHandler;
    private readonly IVolumeCommandsHandler _volumeCommandsHandler;
    private readonly IFeatureAvailabilityService _featureAvailabilityService;
    private readonly ILocalizationService _localizationService;
    private bool _isBiCrosSetupSupported;
    private bool _isVolumeControlWavesAvailable;
    private int _leftSliderMax;
    private int _rightSliderMax;
    private int _leftSliderValue;
    private int _rightSliderValue;
    private bool _isLeftSliderEnabled = true;
    private bool _isRightSliderEnabled = true;

    public CrosBiCrosViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, IExceptionHandler exceptionHandler,
        IVolumeCommandsHandler volumeCommandsHandler, IFeatureAvailabilityService featureAvailabilityService, ILocalizationService localizationService,
        ILogger<CrosBiCrosViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
        _exceptionHandler = exceptionHandler;
        _volumeCommandsHandler = volumeCommandsHandler;
        _featureAvailabilityService = featureAvailabilityService;
        _localizationService = localizationService;
        LeftSliderValueChangedCommand = new AsyncCommand(() => _volumeCommandsHandler.WriteVolumeAsync(LeftSliderValue, ReceiverSide.Both));
        RightSliderValueChangedCommand = new AsyncCommand(WriteCrosVolumeAsync);
        OpenDebugCommand = new AsyncCommand(_volumeCommandsHandler.OpenDebugPage);
    }

    public IAsyncCommand LeftSliderValueChangedCommand { get; }

    public IAsyncCommand RightSliderValueChangedCommand { get; }

    public IAsyncCommand OpenDebugCommand { get; }

    public string LeftSliderTitle => _localizationService.GetLocalizedString("CrosBiCros_HearingAid_Title");

    public string RightSliderTitle => _localizationService.GetLocalizedString("CrosBiCros_Transmitter_Title");

    public bool IsLeftSliderEnabled
    {
        get => _isLeftSliderEnabled;
        set => Set(ref _isLeftSliderEnabled, value);
    }

    public bool IsRightSliderEnabled
    {
        get => _isRightSliderEnabled;
        set => Set(ref _isRightSliderEnabled, value);
    }

    public bool IsBiCrosSetupSupported
    {
        get => _isBiCrosSetupSupported;
        set => Set(ref _isBiCrosSetupSupported, value);
    }

    public bool IsVolumeControlWavesAvailable
    {
        get => _isVolumeControlWavesAvailable;
        set => Set(ref _isVolumeControlWavesAvailable, value);
    }

    public int LeftSliderMax
    {
        get => _leftSliderMax;
        set => Set(ref _leftSliderMax, value);
    }

    public int RightSliderMax
    {
        get => _rightSliderMax;
        set => Set(ref _rightSliderMax, value);
    }

    public int LeftSliderValue
    {
        get => _leftSliderValue;
        set => Set(ref _leftSliderValue, value);
    }

    public int RightSliderValue
    {
        get => _rightSliderValue;
        set => Set(ref _rightSliderValue, value);
    }

    private ICrosVolumeExtension CrosVolume => BleHearingSystem.GetExtension<ICrosVolumeExtension>();

    public override async Task OnNavigatedTo()
    {
        IsVolumeControlWavesAvailable = await _featureAvailabilityService.IsVolumeControlWavesAvailable();
        await Refresh();
    }

    public override Task Refresh()
    {
        return _exceptionHandler.SafeHandleHaExceptions(async () =>
        {
            var masterSide = HearingSystemProvider.MasterSide;
            IsBiCrosSetupSupported = await CrosVolume.IsBiCrosAsync(masterSide, CancellationToken.None);
            LeftSliderMax = await BleHearingSystem.Volume().GetMaximalPositionAsync(masterSide, CancellationToken.None);
            LeftSliderValue = (await BleHearingSystem.Volume().GetAsync(masterSide)).SliderValue.GetValueOrDefault();
            RightSliderMax = await CrosVolume.GetMaximalPositionAsync(masterSide, CancellationToken.None);
            RightSliderValue = (await CrosVolume.GetAsync(masterSide)).SliderValue.GetValueOrDefault();
            var programId = await ProgramService.GetCurrentProgramIdAsync(masterSide);
            IsLeftSliderEnabled = await BleHearingSystem.Volume().IsSupportedAsync(masterSide, programId, CancellationToken.None);
            IsRightSliderEnabled = await CrosVolume.IsSupportedAsync(masterSide, programId, CancellationToken.None);
        }, nameof(Refresh));
    }

    private Task WriteCrosVolumeAsync()
    {
        return _exceptionHandler.SafeHandleHaExceptions(async () =>
        {
            var crosVolume = await CrosVolume.GetAsync(HearingSystemProvider.MasterSide);
            crosVolume.SliderValue = RightSliderValue;
            await CrosVolume.WriteAsync(crosVolume, CancellationToken.None, ReceiverSide.Both);
        }, nameof(WriteCrosVolumeAsync));
    }
}
