/*
 * Turns lists of FitbitPackage readings into activity summaries: per-slot historic records, a
 * single record for an actual period, and a combined ActivityData snapshot. Each path first
 * filters packages to a time window. It then either sums step-counter increases per
 * HearingAidSerialNumber or counts matching mobility packages as minutes. A record is flagged as
 * estimated when at least half of the chosen packages are. All methods are static and share no
 * state beyond ESTIMATION_THRESHOLD.
 */
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;
using Component.Wellbeing.Data.Processing.Utils;
using Component.Contracts;

namespace Component.Wellbeing.Data.Processing.Services;

public static class ActivityTrackingCalculator
{
    /// <summary>
    /// Fraction of packages that must be estimated for a record to be flagged; the comparison is
    /// inclusive, so exactly half counts.
    /// </summary>
    private const double ESTIMATION_THRESHOLD = 0.5;

    /// <summary>
    /// Lazily yields one HistoricActivity per Activity value, except Unknown, for each slot of the
    /// HistoricPeriodIncrementor; nothing is computed, and fitbitPackages is not read, until the
    /// sequence is enumerated.
    /// </summary>
    public static IEnumerable<HistoricActivity> CreateHistoricActivity(HistoricPeriod period,
        IList<FitbitPackage> fitbitPackages, IDateTimeProvider dateTimeProvider)
    {
        // Distinct drops enum members that share an underlying value, so aliased values do not
        // produce duplicate records.
        foreach (Activity activity in Enum.GetValues(typeof(Activity)).OfType<Activity>().Distinct())
        {
            if (activity == Activity.Unknown)
            {
                continue;
            }

            // A fresh incrementor per activity gives every activity the same initial state, so
            // each one walks the same sequence of slots.
            var timeForHistoricPeriod = new HistoricPeriodIncrementor(period, dateTimeProvider);
            for (var i = 0; i < timeForHistoricPeriod.GetPeriodsCount(); i++)
            {
                // The slot bounds are copied here, before MoveNext changes them.
                var activityRecord = new ActivityRecord
                {
                    PeriodStart = timeForHistoricPeriod.PeriodStart,
                    PeriodEnd = timeForHistoricPeriod.PeriodEnd
                };
                if (activity == Activity.Steps)
                {
                    var fitbitPackagesWithStepsInTimeRange = GetFitbitPackagesWithStepDataInTimeRange(
                        activityRecord.PeriodStart, activityRecord.PeriodEnd, fitbitPackages);
                    activityRecord.StepCount = GetStepCountForPeriod(fitbitPackagesWithStepsInTimeRange);
                    activityRecord.IsEstimated = CheckIfStepDataIsEstimated(fitbitPackagesWithStepsInTimeRange);
                }
                else
                {
                    var fitbitPackagesInTimeRange = GetFitbitPackagesWithMobilityDataInTimeRange(activity,
                        activityRecord.PeriodStart, activityRecord.PeriodEnd, fitbitPackages);

                    // The incrementor's bounds are passed here; they are the same values just
                    // stored on activityRecord.
                    activityRecord.Duration = GetDurationForPeriod(fitbitPackagesInTimeRange,
                        timeForHistoricPeriod.PeriodStart,
                        timeForHistoricPeriod.PeriodEnd);

                    activityRecord.IsEstimated = CheckIfMobilityDataIsEstimated(fitbitPackagesInTimeRange);
                }

                var historicActivity = new HistoricActivity
                {
                    HistoricPeriod = period,
                    Activity = activity,
                    ActivityRecord = activityRecord
                };

                yield return historicActivity;

                // Advancing after the yield keeps the record just handed out tied to the current
                // slot's bounds.
                timeForHistoricPeriod.MoveNext();
            }
        }
    }

    /// <summary>
    /// Builds a single record using the bounds from ActualPeriodDates. Unlike the historic path, it
    /// does not skip Activity.Unknown. That value falls to the mobility branch, matches no package,
    /// and ends with a zero duration and a false estimation flag.
    /// </summary>
    public static ActualActivity CreateActualActivity(ActualPeriod actualPeriod,
        Activity activity, IList<FitbitPackage> fitbitPackages, IDateTimeProvider dateTimeProvider)
    {
        var activityRecord = new ActivityRecord
        {
            PeriodStart = ActualPeriodDates.Start(actualPeriod, dateTimeProvider),
            PeriodEnd = ActualPeriodDates.End(actualPeriod, dateTimeProvider)
        };
        if (activity == Activity.Steps)
        {
            var fitbitPackagesWithStepsInTimeRange = GetFitbitPackagesWithStepDataInTimeRange(
                activityRecord.PeriodStart, activityRecord.PeriodEnd, fitbitPackages);
            activityRecord.StepCount = GetStepCountForPeriod(fitbitPackagesWithStepsInTimeRange);
            activityRecord.IsEstimated = CheckIfStepDataIsEstimated(fitbitPackagesWithStepsInTimeRange);
        }
        else
        {
            var fitbitPackagesInTimeRange = GetFitbitPackagesWithMobilityDataInTimeRange(activity,
                activityRecord.PeriodStart, activityRecord.PeriodEnd, fitbitPackages);

            activityRecord.Duration = GetDurationForPeriod(fitbitPackagesInTimeRange,
                activityRecord.PeriodStart,
                activityRecord.PeriodEnd);

            activityRecord.IsEstimated = CheckIfMobilityDataIsEstimated(fitbitPackagesInTimeRange);
        }


        return new ActualActivity
        {
            ActualPeriod = actualPeriod,
            Activity = activity,
            ActivityRecord = activityRecord
        };
    }

    /// <summary>
    /// Builds one snapshot for the window. Movement and wearing durations are always filled.
    /// SocialActivity is set only when isOvdEnabled and StepCounter only when isStepCountSupported;
    /// otherwise each is null.
    /// </summary>
    public static ActivityData CalculateActivityTrackingData(DateTime periodStart,
        DateTime periodEnd, IList<FitbitPackage> fitbitPackages, IDateTimeProvider dateTimeProvider,
        bool isStepCountSupported, bool isOvdEnabled)
    {
        return new ActivityData
        {
            PeriodStart = periodStart,
            PeriodEnd = periodEnd,
            FastMovement = GetDurationForPeriod(Activity.FastMovement, periodStart, periodEnd, fitbitPackages),
            ModerateMovement = GetDurationForPeriod(Activity.ModerateMovement, periodStart, periodEnd, fitbitPackages),
            WearingTime = GetDurationForPeriod(Activity.WearingTime, periodStart, periodEnd, fitbitPackages),
            SocialActivity = !isOvdEnabled ? null : CreateSocialActivity(periodStart, periodEnd, fitbitPackages, dateTimeProvider),
            StepCounter = GetStepsCount(periodStart, periodEnd, fitbitPackages, isStepCountSupported)
        };
    }

    private static uint? GetStepsCount(DateTime periodStart, DateTime periodEnd,
        IList<FitbitPackage> fitbitPackages, bool isStepCountSupported)
    {
        return isStepCountSupported
            ? GetStepCountForPeriod(periodStart, periodEnd, fitbitPackages)
            : null;
    }

    /// <summary>
    /// Scores packages by day, reduces them to one record for the window and maps its raw level; a
    /// mapped level of zero is returned as null instead of a value.
    /// </summary>
    private static SocialActivityData? CreateSocialActivity(DateTime periodStart,
        DateTime periodEnd, IList<FitbitPackage> fitbitPackages, IDateTimeProvider dateTimeProvider)
    {
        var socialScoresCalculator = new SocialScoresCalculator();
        var activityRecordsByDay = socialScoresCalculator.CalculateByDays(fitbitPackages);
        var oneDay = SocialActivityTodayCalculator.CreateActivityRecordForOneDay(periodStart, periodEnd, activityRecordsByDay, dateTimeProvider);
        var result = RawLevelToSocialActivityLevelMapper.Map(oneDay.LevelRaw);

        if (result == 0)
        {
            return null;
        }
        return (SocialActivityData)result;
    }

    private static TimeSpan GetDurationForPeriod(Activity activity, DateTime periodStart,
        DateTime periodEnd, IList<FitbitPackage> fitbitPackages)
    {
        var fitbitPackagesInTimeRange = GetFitbitPackagesWithMobilityDataInTimeRange(activity,
            periodStart, periodEnd,
            fitbitPackages);
        return GetDurationForPeriod(fitbitPackagesInTimeRange, periodStart, periodEnd);
    }

    /// <summary>
    /// Each matching package counts as one minute, capped at the window length. Example: 90
    /// packages in a 60-minute window give 60 minutes, while 30 packages give 30.
    /// </summary>
    private static TimeSpan GetDurationForPeriod(
        IReadOnlyList<FitbitPackage> fitbitPackagesOfActivityInTimeRange,
        DateTime periodStart, DateTime periodEnd)
    {
        var maxPeriodLength = periodEnd - periodStart;
        var periodDuration = TimeSpan.FromMinutes(fitbitPackagesOfActivityInTimeRange.Count());
        return (periodDuration > maxPeriodLength) ? maxPeriodLength : periodDuration;
    }

    private static IReadOnlyList<FitbitPackage> GetFitbitPackagesWithMobilityDataInTimeRange(Activity activity,
        DateTime periodStart, DateTime periodEnd, IList<FitbitPackage> fitbitPackages)
    {
        return fitbitPackages.Where(p => IsPackageWithinPeriod(periodStart, periodEnd, p))
            .Where(p => IsMobilityClassInActivity(p.MobilityClass, activity))
            .ToList();
    }

    private static IReadOnlyList<FitbitPackage> GetFitbitPackagesWithStepDataInTimeRange(DateTime periodStart,
        DateTime periodEnd, IList<FitbitPackage> fitbitPackages)
    {
        // Only packages that carry a StepCounter value are kept; the timestamp ordering does not
        // change the sum computed from them later.
        return fitbitPackages.Where(p => IsPackageWithinPeriod(periodStart, periodEnd, p) && p.StepCounter.HasValue)
                            .OrderBy(p => p.EstimatedTimestampMin)
                            .ThenBy(p => p.EstimatedTimestampMax)
                            .ToList();
    }

    /// <summary>
    /// A package belongs to the window when its earliest timestamp is after periodStart (exclusive)
    /// and at or before periodEnd, and its latest timestamp passes periodEnd by no more than one
    /// window length. Example for 10:00–11:00: min 10:59 with max 11:45 qualifies, but min 10:00
    /// does not.
    /// </summary>
    private static bool IsPackageWithinPeriod(DateTime periodStart, DateTime periodEnd, FitbitPackage package)
    {
        return package.EstimatedTimestampMin > periodStart
               && package.EstimatedTimestampMin <= periodEnd 
               && package.EstimatedTimestampMax <= periodEnd + (periodEnd - periodStart);
    }

    private static bool CheckIfStepDataIsEstimated(IReadOnlyList<FitbitPackage> fitbitPackagesInTimeRange)
    {
        var estimatedPackages = fitbitPackagesInTimeRange.Count(x => x.Estimated);
        // An empty list gives false because of the first check, not the threshold, since 0 >= 0
        // would be true.
        return estimatedPackages > 0 && AreMoreThanHalfThePackagesEstimated(fitbitPackagesInTimeRange, estimatedPackages);
    }

    private static bool CheckIfMobilityDataIsEstimated(IReadOnlyList<FitbitPackage> fitbitPackagesInTimeRange)
    {
        var estimatedPackages = fitbitPackagesInTimeRange.Count(p => p.Estimated);
        return estimatedPackages > 0 && AreMoreThanHalfThePackagesEstimated(fitbitPackagesInTimeRange, estimatedPackages);
    }

    private static bool AreMoreThanHalfThePackagesEstimated(IReadOnlyCollection<FitbitPackage> fitbitPackagesInTimeRange, int estimatedPackages)
    {
        // Example: 4 packages with 2 estimated gives 2 >= 2.0, which is true; 5 packages with 2
        // estimated gives 2 >= 2.5, which is false.
        return estimatedPackages >= (fitbitPackagesInTimeRange.Count * ESTIMATION_THRESHOLD);
    }

    private static uint GetStepCountForPeriod(DateTime periodStart, DateTime periodEnd, IList<FitbitPackage> fitbitPackages)
    {
        var fitbitPackagesOfActivityInTimeRange = GetFitbitPackagesWithStepDataInTimeRange(periodStart, periodEnd, fitbitPackages);
        return GetStepCountForPeriod(fitbitPackagesOfActivityInTimeRange);
    }

    /// <summary>
    /// Drops packages with a missing or zero counter, groups them by HearingAidSerialNumber, takes
    /// the highest minus the lowest reading per device, and sums the results. Example: device A
    /// reads 100, 150, 180 and device B reads 40, 70, giving 80 + 30 = 110. A device with one
    /// reading adds 0, and an empty list gives 0. Convert.ToUInt32 throws OverflowException if the
    /// total exceeds uint.MaxValue.
    /// </summary>
    private static uint GetStepCountForPeriod(IReadOnlyList<FitbitPackage> fitBitPackagesOfActivityInTimeRange)
    {
        return Convert.ToUInt32(fitBitPackagesOfActivityInTimeRange
            .Where(x => x.StepCounter > 0)
            .GroupBy(x => x.HearingAidSerialNumber)
            .Select(group =>
            {
                var key = group.Key;
                var max = group.Max(x => x.StepCounter);
                var min = group.Min(x => x.StepCounter);
                // The filter above excludes null counters, so both bounds are present and diff
                // always has a value.
                var diff = ((max != null && min != null) ? (long?)(max.GetValueOrDefault() - min.GetValueOrDefault()) : null);
                return new { Key = key, Steps = diff };
            })
            .Sum(x => x.Steps));
    }

    /// <summary>
    /// Mobility class 4 counts as moderate movement, and 5 or 6 as fast movement. Any class counts
    /// toward wearing time. Every other activity matches nothing, so its duration is zero.
    /// </summary>
    private static bool IsMobilityClassInActivity(uint mobilityClass, Activity activity)
    {
        return activity switch
        {
            Activity.ModerateMovement => mobilityClass == 4,
            Activity.FastMovement => ((mobilityClass == 5) || (mobilityClass == 6)),
            Activity.WearingTime => true,
            _ => false
        };
    }
}
