using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.Data.Processing.Services;

/// <summary>
/// Recalculates the wellbeing data when asked and whenever new packages are stored.
/// </summary>
public class WellbeingDataService : IWellbeingDataService
{
    private readonly IActivityCalculator _activityCalculator;
    private readonly ILogger<WellbeingDataService> _logger;

    public event EventHandler<NewDataReceivedEventArgs> NewDataReceived;

    public WellbeingDataService(IActivityCalculator activityCalculator,
        IFitbitPackageRepository fitbitPackageRepository,
        ILogger<WellbeingDataService> logger)
    {
        _activityCalculator = activityCalculator;
        _logger = logger;
        fitbitPackageRepository.NewFitbitPackageReceived += OnNewFitbitPackageReceived;
    }

    public async Task RefreshData()
    {
        var wellbeingData = await _activityCalculator.CalculateWellbeingData();
        NewDataReceived?.Invoke(this, new NewDataReceivedEventArgs(wellbeingData));
    }

    private async void OnNewFitbitPackageReceived(object sender, EventArgs e)
    {
        try
        {
            await RefreshData();
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Wellbeing data refresh failed");
        }
    }
}
