/*
 * Estimates activity lost between the configured long-term totals and what is already accounted
 * for, both per mobility class and in steps. CalculateMissingActivity reads the total and
 * caught-up LongTermActivity from configuration, logs both, fills the per-class gaps, and fetches
 * the newest stored FitbitPackage. When DataHasBeenLost reports a non-zero missed wearing time, it
 * adds the missing steps and that package's operation time counter. It then writes the result
 * under the MissingLongTermActivity key and logs it. Otherwise the result, holding only mobility
 * values, is returned without being saved.
 */
using Component.Contracts;
using Component.Core.Logging;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;
using Microsoft.Extensions.Logging;
using System.Globalization;

namespace Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;

public class MissingActivityCalculator : IMissingActivityCalculator
{
    /// <summary>
    /// Slack added to the known side in CalculateMissingTime. A total that exceeds caught-up plus
    /// known time by 15 or less yields no missing time for that class.
    /// </summary>
    private const int PossibleIgnoredTime = 15;
    private const string BeforeCalculationTotalLongTermActivityMessage = "Before Calculation LongTermActivity";
    private const string BeforeCalculationCatchedUpLongTermActivityMessage = "Before Calculation CatchedUpLongTermActivity";
    private const string CalculatedMissingActivityMessage = "Calculated MissingActivity";
    /// <summary>
    /// Supplies the long-term totals and the step baseline, and stores the computed
    /// MissingActivity.
    /// </summary>
    private readonly IConfigurationService _configurationService;
    private readonly IFitbitPackageRepository _fitbitPackageRepository;
    private readonly ILogger<MissingActivityCalculator> _logger;

    public MissingActivityCalculator(IConfigurationService configurationService, IFitbitPackageRepository fitbitPackageRepository, ILogger<MissingActivityCalculator> logger)
    {
        _configurationService = configurationService;
        _fitbitPackageRepository = fitbitPackageRepository;
        _logger = logger;
    }

    /// <summary>
    /// Precondition: activityInfo.KnownMobility must hold an entry for each of the six classes read
    /// in CalculateMissingMobility, or the lookup throws KeyNotFoundException.
    /// </summary>
    public async Task<MissingActivity> CalculateMissingActivity(AggregatedActivityInfo activityInfo)
    {
        var totalActivity = await _configurationService.GetConfiguration<LongTermActivity>(Component.Wellbeing.Contracts.ConfigurationKeys.TotalLongTermActivity);
        // If the caught-up value is null, CalculateMissingMobility substitutes a new
        // LongTermActivity and the log helper sends no dimensions.
        var catchedUpActivity = await _configurationService.GetConfiguration<LongTermActivity>(Component.Wellbeing.Contracts.ConfigurationKeys.CatchedUpLongTermActivity);
        LogActivities(BeforeCalculationTotalLongTermActivityMessage, GetTotalAndCatchedLongTermActivityLoggerKeysValues(totalActivity));
        LogActivities(BeforeCalculationCatchedUpLongTermActivityMessage, GetTotalAndCatchedLongTermActivityLoggerKeysValues(catchedUpActivity));

        var missingActivity = new MissingActivity();
        CalculateMissingMobility(totalActivity, catchedUpActivity, missingActivity, activityInfo);

        // Queried before the loss check, so this runs even when nothing is saved. A null package
        // leaves the operation time counter at 0.
        var lastKnownFitbitPackage = await GetPreviousKnownFitBitPackage();
        if (DataHasBeenLost(missingActivity))
        {
            await CalculateMissingSteps(missingActivity, activityInfo);
            missingActivity.LastKnownOperationTimeCounter = lastKnownFitbitPackage?.OperationTimeCounter ?? 0;
            await _configurationService.SetConfiguration(Component.Wellbeing.Contracts.ConfigurationKeys.MissingLongTermActivity, missingActivity);
            LogActivities(CalculatedMissingActivityMessage, GetMissingLongTermActivityLoggerKeysValues(missingActivity));
        }

        return missingActivity;
    }

    /// <summary>
    /// Writes each of the six class fields of MissedActivity through CalculateMissingTime. Example:
    /// total Relaxing 100, caught-up 40 and known 30 give 100 - (40 + 30 + 15) = 15; with a total
    /// of 80 the result is 0.
    /// </summary>
    private void CalculateMissingMobility(LongTermActivity totalActivity, LongTermActivity catchedUpActivity, MissingActivity missingActivity, AggregatedActivityInfo knownActivity)
    {
        // Only the caught-up record is defaulted: a null one is replaced by a new LongTermActivity
        // before its fields are read.
        catchedUpActivity ??= new LongTermActivity();
        missingActivity.MissedActivity.Motionless = CalculateMissingTime(totalActivity.Motionless, catchedUpActivity.Motionless, knownActivity.KnownMobility[MobilityClass.Motionless]);
        missingActivity.MissedActivity.Relaxing = CalculateMissingTime(totalActivity.Relaxing, catchedUpActivity.Relaxing, knownActivity.KnownMobility[MobilityClass.Relaxing]);
        missingActivity.MissedActivity.LessActive = CalculateMissingTime(totalActivity.LessActive, catchedUpActivity.LessActive, knownActivity.KnownMobility[MobilityClass.LessActive]);
        missingActivity.MissedActivity.MoreActive = CalculateMissingTime(totalActivity.MoreActive, catchedUpActivity.MoreActive, knownActivity.KnownMobility[MobilityClass.MoreActive]);
        missingActivity.MissedActivity.Sports = CalculateMissingTime(totalActivity.Sports, catchedUpActivity.Sports, knownActivity.KnownMobility[MobilityClass.Sports]);
        missingActivity.MissedActivity.StrenuousSports = CalculateMissingTime(totalActivity.StrenuousSports, catchedUpActivity.StrenuousSports, knownActivity.KnownMobility[MobilityClass.StrenuousSports]);
    }

    /// <summary>
    /// Missing steps are MinStepCount minus the stored LastKnownStepCount, floored at 0: a stored
    /// 1000 with MinStepCount 1200 gives 200. The stored count is kept on the result as the
    /// baseline from which MissingActivityDistributor numbers its packages' step counters.
    /// </summary>
    private async Task CalculateMissingSteps(MissingActivity missingActivity, AggregatedActivityInfo knownActivity)
    {
        if (await _configurationService.ContainsConfiguration<uint>(ConfigurationKeys.LastKnownStepCount))
        {
            var currentStepCount = await _configurationService.GetConfiguration<uint>(ConfigurationKeys.LastKnownStepCount);
            var lastKnownStep = knownActivity.MinStepCount;

            var missingSteps = SafeSubtract(currentStepCount, lastKnownStep);

            missingActivity.MissedActivity.Steps = missingSteps;
            missingActivity.LastKnownStepCount = currentStepCount;
        }
        else
        {
            // Without a stored count no steps are attributed, and LastKnownStepCount keeps the
            // value the new MissingActivity started with.
            missingActivity.MissedActivity.Steps = 0;
        }
    }

    /// <summary>
    /// Newest stored package, looked up relative to the local time zone.
    /// </summary>
    private async Task<FitbitPackage> GetPreviousKnownFitBitPackage()
    {
        return await _fitbitPackageRepository.GetLastPackage(TimeZoneInfo.Local);
    }

    /// <summary>
    /// Returns total minus (caught-up + new + PossibleIgnoredTime), or 0 when that sum reaches or
    /// exceeds the total. The uint and int operands are added as long before the cast back to uint.
    /// </summary>
    private uint CalculateMissingTime(uint totalActivityTime, uint catchedUpActivityTime, int newActivityTime)
    {
        //we need to add possible ignored time because we cannot be sure when between the two steps (5 seconds and 0 seconds) data stopped and when it started receiving
        long activityToAdd = (catchedUpActivityTime + newActivityTime + PossibleIgnoredTime);
        // Argument order matters: SafeSubtract(number, from) yields from - number, so here the
        // known sum is subtracted from the total.
        return SafeSubtract((uint)activityToAdd, totalActivityTime);
    }

    /// <summary>
    /// Loss is judged only from the missed wearing time, not from the per-class or step fields.
    /// </summary>
    private bool DataHasBeenLost(MissingActivity missingActivity)
    {
        return missingActivity.MissedActivity.WearingTime != 0;
    }

    /// <summary>
    /// Log dimensions are keyed by property name, with values formatted in the invariant culture so
    /// entries don't vary with machine locale. A null activity gives an empty dictionary.
    /// </summary>
    private Dictionary<string, string> GetTotalAndCatchedLongTermActivityLoggerKeysValues(LongTermActivity longTermActivity)
    {
        if (longTermActivity == null)
            return new Dictionary<string, string>();
        return new Dictionary<string, string>()
        {
            {nameof(longTermActivity.Motionless), longTermActivity.Motionless.ToString(CultureInfo.InvariantCulture)},
            {nameof(longTermActivity.Relaxing), longTermActivity.Relaxing.ToString(CultureInfo.InvariantCulture)},
            {nameof(longTermActivity.LessActive), longTermActivity.LessActive.ToString(CultureInfo.InvariantCulture)},
            {nameof(longTermActivity.MoreActive), longTermActivity.MoreActive.ToString(CultureInfo.InvariantCulture)},
            {nameof(longTermActivity.Sports), longTermActivity.Sports.ToString(CultureInfo.InvariantCulture)},
            {nameof(longTermActivity.StrenuousSports), longTermActivity.StrenuousSports.ToString(CultureInfo.InvariantCulture)},
            {nameof(longTermActivity.WearingTime), longTermActivity.WearingTime.ToString(CultureInfo.InvariantCulture)},
            {nameof(longTermActivity.Steps), longTermActivity.Steps.ToString(CultureInfo.InvariantCulture)}
        };
    }

    /// <summary>
    /// Same layout for the computed result, adding the step baseline, the operation time counter
    /// and the missed period bounds.
    /// </summary>
    private Dictionary<string, string> GetMissingLongTermActivityLoggerKeysValues(MissingActivity missingActivity)
    {
        return new Dictionary<string, string>()
        {
            {nameof(missingActivity.MissedActivity.Motionless), missingActivity.MissedActivity.Motionless.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedActivity.Relaxing), missingActivity.MissedActivity.Relaxing.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedActivity.LessActive), missingActivity.MissedActivity.LessActive.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedActivity.MoreActive), missingActivity.MissedActivity.MoreActive.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedActivity.Sports), missingActivity.MissedActivity.Sports.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedActivity.StrenuousSports), missingActivity.MissedActivity.StrenuousSports.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedActivity.WearingTime), missingActivity.MissedActivity.WearingTime.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedActivity.Steps), missingActivity.MissedActivity.Steps.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.LastKnownStepCount), missingActivity.LastKnownStepCount.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.LastKnownOperationTimeCounter), missingActivity.LastKnownOperationTimeCounter.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedPeriodStart), missingActivity.MissedPeriodStart.ToString(CultureInfo.InvariantCulture)},
            {nameof(missingActivity.MissedPeriodEnd), missingActivity.MissedPeriodEnd.ToString(CultureInfo.InvariantCulture)}
        };
    }

    /// <summary>
    /// Returns from minus number, or 0 when number is equal or larger, instead of wrapping around.
    /// SafeSubtract(3, 10) is 7; SafeSubtract(10, 3) and SafeSubtract(5, 5) are 0.
    /// </summary>
    public uint SafeSubtract(uint number, uint from)
    {
        if (from <= number)
            return 0;
        return from - number;
    }

    /// <summary>
    /// Writes an information-level entry carrying the dictionary as custom dimensions.
    /// </summary>
    private void LogActivities(string message, Dictionary<string, string> customDimensions)
    {
        _logger.LogWithCustomDimensions(LogLevel.Information, message, customDimensions);
    }
}
