using System;
using System.Globalization;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Models;
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.ActiveHealth.ViewModel.StepCounter;

/// <summary>
/// Today's walked distance and burnt calories, estimated from the steps and the height and weight
/// the user entered in the calorie calculation settings.
/// </summary>
public class DistanceAndCaloriesTileViewModel : ViewModelBase
{
    private const double StrideLengthPerHeight = 0.415;
    private const double KilocaloriesPerKilogramAndKilometer = 0.5;
    private const double KilometersPerMile = 1.609344;

    private readonly IConfigurationService _configurationService;
    private MetricAndImperialHeight _height;
    private MetricAndImperialWeight _weight;
    private MeasurementUnit _distanceUnit;
    private string _distance;
    private string _calories;
    private bool _hasUserValues;

    /// <summary>
    /// Creates the tile.
    /// </summary>
    public DistanceAndCaloriesTileViewModel(IUiThreadService uiThreadService, IConfigurationService configurationService)
        : base(uiThreadService)
    {
        _configurationService = configurationService;
    }

    /// <summary>
    /// The distance with its unit, e.g. "3.2 km"; empty without a stored height.
    /// </summary>
    public string Distance
    {
        get => _distance;
        set => SetValue(ref _distance, value);
    }

    /// <summary>
    /// The calories in kcal; empty without a stored height and weight.
    /// </summary>
    public string Calories
    {
        get => _calories;
        set => SetValue(ref _calories, value);
    }

    /// <summary>
    /// Whether height and weight are stored, so the estimate can be shown.
    /// </summary>
    public bool HasUserValues
    {
        get => _hasUserValues;
        set => SetValue(ref _hasUserValues, value);
    }

    /// <summary>
    /// Reads the height, weight and distance unit.
    /// </summary>
    public override async Task Initialize()
    {
        _height = await _configurationService.GetConfiguration(ConfigurationKeys.UserHeight);
        _weight = await _configurationService.GetConfiguration(ConfigurationKeys.UserWeight);
        _distanceUnit = await _configurationService.GetConfiguration(ConfigurationKeys.MeasurementUnit);
        HasUserValues = _height != null && _weight != null;
    }

    /// <summary>
    /// Estimates distance and calories from today's steps.
    /// </summary>
    public void Update(WellbeingData wellbeingData)
    {
        var steps = wellbeingData?.ForActualPeriod(ActualPeriod.Today, Activity.Steps)?.StepCount;
        if (steps == null || !HasUserValues)
        {
            Distance = string.Empty;
            Calories = string.Empty;
            return;
        }

        var kilometers = steps.Value * _height.HeightInCm * StrideLengthPerHeight / 100_000;
        var distance = _distanceUnit == MeasurementUnit.Miles ? kilometers / KilometersPerMile : kilometers;
        Distance = $"{distance.ToString("F1", CultureInfo.CurrentUICulture)} {_distanceUnit.ToSymbol()}";
        Calories = Math.Round(kilometers * _weight.WeightInKg * KilocaloriesPerKilogramAndKilometer).ToString(CultureInfo.CurrentUICulture);
    }
}
