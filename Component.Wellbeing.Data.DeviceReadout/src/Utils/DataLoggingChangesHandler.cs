/*
 * Keeps the stored catch-up long-term activity in configuration in step with data-logging resets.
 * CheckForLongTermActivityReset asks the reset detector what happened. On initialization or reset,
 * it builds a new catch-up activity from the stored total, lowered per class, and returns it with
 * the reset time and the current time. ResetLongTermHandlingConfigs persists such a result.
 * UpsertCatchedUpLongTermActivity adds aggregated per-class counts onto the stored catch-up
 * activity and stamps the estimation date. All three share the CatchedUpLongTermActivity and
 * PreviousEstimationDate configuration entries.
 */
using System.Globalization;
using Component.Contracts;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Component.Wellbeing.Data.Processing.Models;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.Data.DeviceReadout.Utils
{
    public class DataLoggingChangesHandler : IDataLoggingChangesHandler
    {
        /// <summary>
        /// Amount subtracted from each stored mobility class total when a new catch-up activity is
        /// built; totals at or below it become 0.
        /// </summary>
        private const int PossibleIgnoredTime = 15;
        private const string InitialCatchedUpLongTermActivityMessage = "Initialized CatchedUpLongTermActivity";
        private const string CalculatedCatchedUpLongTermActivityMessage = "Calculated Missed CatchedUpLongTermActivity ";

        private readonly IDataLoggingResetDetector _resetDetector;
        private readonly IConfigurationService _configurationService;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly ILogger<DataLoggingChangesHandler> _logger;

        public DataLoggingChangesHandler(
            IConfigurationService configurationService,
            IDataLoggingResetDetector resetDetector,
            IDateTimeProvider dateTimeProvider,
            ILogger<DataLoggingChangesHandler> logger)
        {
            _configurationService = configurationService;
            _resetDetector = resetDetector;
            _logger = logger;
            _dateTimeProvider = dateTimeProvider;
        }

        public async Task<LongTermHandlingResult> CheckForLongTermActivityReset()
        {
            CheckResetResult checkResetResult;
            try
            {
                // A detector exception is logged and turned into a result whose flags are both
                // false, so callers never see the exception.
                checkResetResult = await _resetDetector.CheckIfResetHappened();
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to check DataLogging reset");
                return new LongTermHandlingResult(false, false);
            }

            // This branch reads ResetDateTime.Value, so the detector must supply a reset time
            // whenever it reports initialization or a reset.
            if (checkResetResult.IsInitializationNeeded || checkResetResult.IsResetDetected)
            {
                var catchedUpLongTermActivity = await CalculateNewCatchedUpLongTermActivity();

                return new LongTermHandlingResult(
                    true,
                    true,
                    checkResetResult.ResetDateTime.Value,
                    _dateTimeProvider.UtcNow,
                    catchedUpLongTermActivity);
            }

            return new LongTermHandlingResult(true, false);
        }

        /// <summary>
        /// Expects a result from the reset branch of CheckForLongTermActivityReset, because both
        /// dates are read with .Value. Values are written in order: catch-up activity, reset time,
        /// then estimation date. Logging runs only after all three writes complete.
        /// </summary>
        public async Task ResetLongTermHandlingConfigs(LongTermHandlingResult longTermHandlingResult)
        {
            await _configurationService.SetConfiguration(Contracts.ConfigurationKeys.CatchedUpLongTermActivity,
                longTermHandlingResult.CatchedUpLongTermActivity);
            await _configurationService.SetConfiguration(ConfigurationKeys.LatestDataLoggingReset,
                longTermHandlingResult.LatestDataLoggingReset.Value);
            await _configurationService.SetConfiguration(Contracts.ConfigurationKeys.PreviousEstimationDate,
                longTermHandlingResult.PreviousEstimationDate.Value);
            LogActivities(InitialCatchedUpLongTermActivityMessage, 
                GetLongTermActivityLoggerKeysValues(longTermHandlingResult.CatchedUpLongTermActivity));
        }

        /// <summary>
        /// A null argument is a no-op: nothing is stored and the estimation date stays unchanged.
        /// </summary>
        public async Task UpsertCatchedUpLongTermActivity(AggregatedActivityInfo paketsToSaveActivityInfo)
        {
            if (paketsToSaveActivityInfo is null)
            {
                return;
            }

            // Built fresh, so fields not set below, such as WearingTime, keep the type's defaults
            // rather than the stored values.
            var updatedCatchedUpLongTermActivity = new LongTermActivity();
            
            // With nothing stored yet, counting starts from an empty activity, so the first upsert
            // stores the aggregated counts as they are.
            var currentCatchedUpLongTermActivity = await _configurationService
                .GetConfiguration<LongTermActivity>(Contracts.ConfigurationKeys.CatchedUpLongTermActivity)
                ?? new LongTermActivity();
            
            // Steps are replaced by the latest maximum step counter, not added to the stored
            // value.
            updatedCatchedUpLongTermActivity.Steps = Math.Max(0, paketsToSaveActivityInfo.MaxStepCount);

            // Each class count is added to the stored value: a stored Relaxing of 40 plus 5 new
            // Relaxing packages gives 45.
            updatedCatchedUpLongTermActivity.Motionless = currentCatchedUpLongTermActivity.Motionless
                + (uint)paketsToSaveActivityInfo.KnownMobility[MobilityClass.Motionless];
            updatedCatchedUpLongTermActivity.Relaxing = currentCatchedUpLongTermActivity.Relaxing
                + (uint)paketsToSaveActivityInfo.KnownMobility[MobilityClass.Relaxing];
            updatedCatchedUpLongTermActivity.LessActive = currentCatchedUpLongTermActivity.LessActive
                + (uint)paketsToSaveActivityInfo.KnownMobility[MobilityClass.LessActive];
            updatedCatchedUpLongTermActivity.MoreActive = currentCatchedUpLongTermActivity.MoreActive
                + (uint)paketsToSaveActivityInfo.KnownMobility[MobilityClass.MoreActive];
            updatedCatchedUpLongTermActivity.Sports = currentCatchedUpLongTermActivity.Sports
                + (uint)paketsToSaveActivityInfo.KnownMobility[MobilityClass.Sports];
            updatedCatchedUpLongTermActivity.StrenuousSports = currentCatchedUpLongTermActivity.StrenuousSports
                + (uint)paketsToSaveActivityInfo.KnownMobility[MobilityClass.StrenuousSports];

            // The estimation date is stamped with the current time only after the new activity is
            // written.
            await _configurationService.SetConfiguration(Contracts.ConfigurationKeys.CatchedUpLongTermActivity,
                updatedCatchedUpLongTermActivity);
            await _configurationService.SetConfiguration(Contracts.ConfigurationKeys.PreviousEstimationDate,
                _dateTimeProvider.UtcNow);
            
            LogActivities(
                CalculatedCatchedUpLongTermActivityMessage,
                GetLongTermActivityLoggerKeysValues(updatedCatchedUpLongTermActivity)
            );
        }

        /// <summary>
        /// Reads the stored total without a null check, so a total must already exist in
        /// configuration. Each class is reduced by PossibleIgnoredTime, and Steps is copied
        /// unchanged; for example, Sports 20 becomes 5 and Sports 10 becomes 0.
        /// </summary>
        private async Task<LongTermActivity> CalculateNewCatchedUpLongTermActivity()
        {
            var totalLongtermActivity = await _configurationService
                .GetConfiguration<LongTermActivity>(Contracts.ConfigurationKeys.TotalLongTermActivity);
            return new LongTermActivity
            {
                Motionless = GetMinimalPossibleMinutes(totalLongtermActivity.Motionless),
                Relaxing = GetMinimalPossibleMinutes(totalLongtermActivity.Relaxing),
                LessActive = GetMinimalPossibleMinutes(totalLongtermActivity.LessActive),
                MoreActive = GetMinimalPossibleMinutes(totalLongtermActivity.MoreActive),
                Sports = GetMinimalPossibleMinutes(totalLongtermActivity.Sports),
                StrenuousSports = GetMinimalPossibleMinutes(totalLongtermActivity.StrenuousSports),
                Steps = totalLongtermActivity.Steps
            };
        }

        /// <summary>
        /// The guard keeps unsigned subtraction from wrapping around: 10 minus 15 on uint would
        /// produce a huge number instead of 0.
        /// </summary>
        private uint GetMinimalPossibleMinutes(uint minutes)
        {
            if (minutes <= PossibleIgnoredTime)
            {
                return 0;
            }

            return minutes - PossibleIgnoredTime;
        }
        
        private void LogActivities(string message, Dictionary<string, string> customDimensions)
        {
            _logger.LogWithCustomDimensions(
                LogLevel.Information, message, customDimensions);
        }

        /// <summary>
        /// A null activity yields an empty dictionary, so the log entry is still written. Keys are
        /// the property names, and values are formatted with the invariant culture so output does
        /// not depend on the thread culture.
        /// </summary>
        private Dictionary<string, string> GetLongTermActivityLoggerKeysValues(LongTermActivity longTermActivity)
        {
            if (longTermActivity is null)
            {
                return new Dictionary<string, string>();
            }

            return new Dictionary<string, string>
            {
                { $"{nameof(longTermActivity.Motionless)}", longTermActivity.Motionless.ToString(CultureInfo.InvariantCulture) },
                { $"{nameof(longTermActivity.Relaxing)}", longTermActivity.Relaxing.ToString(CultureInfo.InvariantCulture) },
                { $"{nameof(longTermActivity.LessActive)}", longTermActivity.LessActive.ToString(CultureInfo.InvariantCulture) },
                { $"{nameof(longTermActivity.MoreActive)}", longTermActivity.MoreActive.ToString(CultureInfo.InvariantCulture) },
                { $"{nameof(longTermActivity.Sports)}", longTermActivity.Sports.ToString(CultureInfo.InvariantCulture) },
                { $"{nameof(longTermActivity.StrenuousSports)}", longTermActivity.StrenuousSports.ToString(CultureInfo.InvariantCulture) },
                { $"{nameof(longTermActivity.WearingTime)}", longTermActivity.WearingTime.ToString(CultureInfo.InvariantCulture)},
                { $"{nameof(longTermActivity.Steps)}", longTermActivity.Steps.ToString(CultureInfo.InvariantCulture) }
            };
        }
    }
}
