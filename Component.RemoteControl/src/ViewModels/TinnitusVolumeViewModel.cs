using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers.Tab;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// Screen model for the tinnitus tab: one slider per side for the noiser volume.
/// </summary>
internal class TinnitusVolumeViewModel : TabViewModel
{
    private readonly IExceptionHandler _exceptionHandler;
    private readonly IFeatureAvailabilityService _featureAvailabilityService;
    private bool _isTinnitusWaveAvailable;
    private bool _adjustIndependentlyEnabled;
    private int _leftMaxValue;
    private int _rightMaxValue;
    private int _leftSliderValue;
    private int _rightSliderValue;

    public TinnitusVolumeViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, IExceptionHandler exceptionHandler,
        IFeatureAvailabilityService featureAvailabilityService, ILogger<TinnitusVolumeViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
        _exceptionHandler = exceptionHandler;
        _featureAvailabilityService = featureAvailabilityService;
        LeftSliderValueChangedCommand = new Component.Command.AsyncCommand<double>(value => WriteAsync((int)value, ReceiverSide.Left));
        RightSliderValueChangedCommand = new Component.Command.AsyncCommand<double>(value => WriteAsync((int)value, ReceiverSide.Right));
    }

    public Component.Contracts.Commands.IAsyncCommand<double> LeftSliderValueChangedCommand { get; }

    public Component.Contracts.Commands.IAsyncCommand<double> RightSliderValueChangedCommand { get; }

    public bool IsTinnitusWaveAvailable
    {
        get => _isTinnitusWaveAvailable;
        set => Set(ref _isTinnitusWaveAvailable, value);
    }

    public bool AdjustIndependentlyEnabled
    {
        get => _adjustIndependentlyEnabled;
        set => Set(ref _adjustIndependentlyEnabled, value);
    }

    public int LeftMaxValue
    {
        get => _leftMaxValue;
        set => Set(ref _leftMaxValue, value);
    }

    public int RightMaxValue
    {
        get => _rightMaxValue;
        set => Set(ref _rightMaxValue, value);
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

    private ITinnitusExtension Tinnitus => BleHearingSystem.GetExtension<ITinnitusExtension>();

    public override async Task OnNavigatedTo()
    {
        IsTinnitusWaveAvailable = await _featureAvailabilityService.IsTinnitusControlWavesAvailable();
        await Refresh();
    }

    public override Task Refresh()
    {
        return _exceptionHandler.SafeHandleHaExceptions(async () =>
        {
            AdjustIndependentlyEnabled = await Tinnitus.IsDecoupledAsync(HearingSystemProvider.MasterSide, CancellationToken.None);
            foreach (var side in HearingSystemProvider.Sides)
            {
                var maximum = await Tinnitus.GetMaximalPositionAsync(side, CancellationToken.None);
                var value = (await Tinnitus.GetAsync(side)).SliderValue.GetValueOrDefault();
                if (side == Side.Left)
                {
                    (LeftMaxValue, LeftSliderValue) = (maximum, value);
                }
                else if (side == Side.Right)
                {
                    (RightMaxValue, RightSliderValue) = (maximum, value);
                }
            }
        }, nameof(Refresh));
    }

    private Task WriteAsync(int sliderValue, ReceiverSide receiverSide)
    {
        var receiver = AdjustIndependentlyEnabled ? receiverSide : ReceiverSide.Both;
        return _exceptionHandler.SafeHandleHaExceptions(async () =>
        {
            var tinnitusVolume = await Tinnitus.GetAsync(HearingSystemProvider.MasterSide);
            tinnitusVolume.SliderValue = sliderValue;
            await Tinnitus.WriteAsync(tinnitusVolume, CancellationToken.None, receiver);
        }, nameof(WriteAsync));
    }
}
