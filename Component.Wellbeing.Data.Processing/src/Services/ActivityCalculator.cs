using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Utils;

namespace Component.Wellbeing.Data.Processing.Services;

/// <summary>
/// Calculates today's values and the four history views from all stored packages. Social activity
/// comes from the speech scores, everything else from ActivityTrackingCalculator.
/// </summary>
public class ActivityCalculator : IActivityCalculator
{
    private readonly IFitbitPackageRepository _fitbitPackageRepository;
    private readonly IDateTimeProvider _dateTimeProvider;

    public ActivityCalculator(IFitbitPackageRepository fitbitPackageRepository, IDateTimeProvider dateTimeProvider)
    {
        _fitbitPackageRepository = fitbitPackageRepository;
        _dateTimeProvider = dateTimeProvider;
    }

    public async Task<WellbeingData> CalculateWellbeingData()
    {
        var fitbitPackages = await GetFitbitPackages();
        return new WellbeingData(CalculateActualActivities(fitbitPackages), CalculateHistoricActivities(fitbitPackages));
    }

    /// <summary>
    /// Today's and the previous day's value of every activity.
    /// </summary>
    public async Task<IEnumerable<ActualActivity>> ActualActivities()
    {
        return CalculateActualActivities(await GetFitbitPackages());
    }

    /// <summary>
    /// The records of every history view and activity.
    /// </summary>
    public async Task<IEnumerable<HistoricActivity>> HistoricActivities()
    {
        return CalculateHistoricActivities(await GetFitbitPackages());
    }

    private async Task<IList<FitbitPackage>> GetFitbitPackages()
    {
        return (await _fitbitPackageRepository.GetAll(TimeZoneInfo.Local)).ToList();
    }

    private List<ActualActivity> CalculateActualActivities(IList<FitbitPackage> fitbitPackages)
    {
        var activitiesPerDay = new SocialScoresCalculator().CalculateByDays(fitbitPackages);
        var actualActivities = new List<ActualActivity>();
        foreach (var actualPeriod in Enum.GetValues<ActualPeriod>().Distinct())
        {
            foreach (var activity in Enum.GetValues<Activity>().Distinct().Where(a => a != Activity.Unknown))
            {
                actualActivities.Add(activity == Activity.Socialization
                    ? new ActualActivity
                    {
                        ActualPeriod = actualPeriod,
                        Activity = activity,
                        ActivityRecord = SocialActivityTodayCalculator.CreateActivityRecordForOneDay(
                            ActualPeriodDates.Start(actualPeriod, _dateTimeProvider),
                            ActualPeriodDates.End(actualPeriod, _dateTimeProvider),
                            activitiesPerDay, _dateTimeProvider)
                    }
                    : ActivityTrackingCalculator.CreateActualActivity(actualPeriod, activity, fitbitPackages, _dateTimeProvider));
            }
        }

        return actualActivities;
    }

    private List<HistoricActivity> CalculateHistoricActivities(IList<FitbitPackage> fitbitPackages)
    {
        var historicActivities = Enum.GetValues<HistoricPeriod>().Distinct()
            .SelectMany(period => ActivityTrackingCalculator.CreateHistoricActivity(period, fitbitPackages, _dateTimeProvider))
            .Where(historicActivity => historicActivity.Activity != Activity.Socialization)
            .ToList();
        historicActivities.AddRange(SocialActivityHistoryCalculator.CalculateHistoricActivities(
            fitbitPackages, new SocialScoresCalculator(), _dateTimeProvider));
        return historicActivities;
    }
}
