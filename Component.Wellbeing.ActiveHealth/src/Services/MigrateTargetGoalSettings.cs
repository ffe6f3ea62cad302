/*
 * Seeds default target goals for step count, physical activity time and hearing activity time.
 * Each setting is read and written only when it still holds its empty value. The migration
 * therefore leaves chosen goals alone and can run again without effect.
 */
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.ViewModel.Helper;

namespace Component.Wellbeing.ActiveHealth.Services;

public class MigrateTargetGoalSettings : IMigrateTargetGoalSettings
{
    private readonly IConfigurationService _configurationService;

    public MigrateTargetGoalSettings(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    public async Task Migrate()
    {
        var stepCounterTargetGoal = await _configurationService.GetConfiguration<int>(ConfigurationKeys.StepCounterTargetSettings);
        // A stored 0 counts as unset and is replaced by the minimum step goal.
        if (stepCounterTargetGoal == default)
        {
            await _configurationService.SetConfiguration(ConfigurationKeys.StepCounterTargetSettings, StepCounterTargetSettingsCountIntervals.MinimumStepsGoal);
        }

        var physicalActivityTargetGoal = await _configurationService.GetConfiguration<TimeSpan>(ConfigurationKeys.PhysicalActivityTargetSettings);
        if (physicalActivityTargetGoal == TimeSpan.Zero)
        {
            // The default duration is one increment period from the interval helper, converted
            // from minutes; the hearing goal below follows the same rule.
            await _configurationService.SetConfiguration(ConfigurationKeys.PhysicalActivityTargetSettings, TimeSpan.FromMinutes(PhysicalActivityTargetSettingsTimeIntervals.IncrementPeriodInMinutes));
        }  
        
        var hearingActivityTargetGoal = await _configurationService.GetConfiguration<TimeSpan>(ConfigurationKeys.HearingActivityTargetSettings);
        if (hearingActivityTargetGoal == TimeSpan.Zero)
        {
            await _configurationService.SetConfiguration(ConfigurationKeys.HearingActivityTargetSettings, TimeSpan.FromMinutes(HearingActivityTargetSettingsTimeIntervals.IncrementPeriodInMinutes));
        }
    }
}
