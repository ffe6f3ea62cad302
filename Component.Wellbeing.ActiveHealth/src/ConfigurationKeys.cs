/*
 * Declares the wellbeing module's typed settings keys. Each key is built by one private factory
 * that tags it with the shared service name, a storage key string and a default value. The target
 * settings view models pass these keys to the configuration service, so each key's generic type
 * fixes the type of value read and written.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Component.Contracts.Models;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Models;

namespace Component.Wellbeing.ActiveHealth;

[ExcludeFromCodeCoverage]
public static class ConfigurationKeys
{
    /// <summary>
    /// Static initializers run in textual order, so this must stay above the keys; if it were moved
    /// below them, CreateConfigurationKey would read it while it is still null.
    /// </summary>
    public static readonly string ServiceName = "WellbeingData";

    public static readonly ConfigurationKey<bool> UseMockWellbeingData = CreateConfigurationKey("UseWellbeingMockData", defaultValue: false);

    public static readonly ConfigurationKey<bool> ShowSyncReminderBanner = CreateConfigurationKey("SHOW_SYNC_REMINDER_INFO_BANNER", defaultValue: false);

    /// <summary>
    /// The cast makes T infer as double; a bare 0 would infer int, and assigning that key to a
    /// double key would not compile.
    /// </summary>
    public static readonly ConfigurationKey<double> PopupShownForMissedOperationTimeHours = CreateConfigurationKey("POPUP_SHOWN_FOR_MISSED_OPERATION_TIME_HOURS", defaultValue: (double)0);

    public static readonly ConfigurationKey<bool> ShowPhysicalActivityBanner = CreateConfigurationKey("SHOW_PHYSICAL_ACTIVITY_BENEFIT_INFO_BANNER", defaultValue: true);

    public static readonly ConfigurationKey<bool> ShowSocialActivityBanner = CreateConfigurationKey("SHOW_SOCIAL_ACTIVITY_BENEFIT_INFO_BANNER", defaultValue: true);

    public static readonly ConfigurationKey<bool> ShowHearingActivityBanner = CreateConfigurationKey("SHOW_HEARING_ACTIVITY_BENEFIT_INFO_BANNER", defaultValue: true);

    /// <summary>
    /// Default daily physical target of 30 minutes, which the popup view model shows as the minutes
    /// string "30".
    /// </summary>
    public static readonly ConfigurationKey<TimeSpan> PhysicalActivityTargetSettings = CreateConfigurationKey("PhysicalActivityTargetSettings", TimeSpan.FromMinutes(30));

    public static readonly ConfigurationKey<bool> PhysicalActivityTargetSettingsEnabled = CreateConfigurationKey("PhysicalActivityTargetSettingsEnabled", defaultValue: true);

    /// <summary>
    /// Default hearing target of 9 hours, which the popup shows as "09:00".
    /// </summary>
    public static readonly ConfigurationKey<TimeSpan> HearingActivityTargetSettings = CreateConfigurationKey("HearingActivityTargetSettings", TimeSpan.FromHours(9));

    public static readonly ConfigurationKey<bool> HearingActivityTargetSettingsEnabled = CreateConfigurationKey("HearingActivityTargetSettingsEnabled", defaultValue: true);

    public static readonly ConfigurationKey<int> StepCounterTargetSettings = CreateConfigurationKey("StepCounterTargetSettings", 5000);

    public static readonly ConfigurationKey<bool> StepCounterTargetSettingsEnabled = CreateConfigurationKey("StepCounterTargetSettingsEnabled", defaultValue: true);

    public static readonly ConfigurationKey<bool> StepCounterFeatureEnabled = CreateConfigurationKey("StepCounterFeatureEnabled", defaultValue: false);

    public static readonly ConfigurationKey<MeasurementUnit> MeasurementUnit = CreateConfigurationKey("MeasurementUnit", ActiveHealth.Helper.MeasurementUnit.Kilometer);

    /// <summary>
    /// Starts at default(DateTime), which is DateTime.MinValue, the earliest representable time.
    /// </summary>
    public static readonly ConfigurationKey<DateTime> LastSyncReminderDismissal = CreateConfigurationKey("LastSyncReminderDismissal", default(DateTime));

    /// <summary>
    /// The explicit type argument is required because a null default gives the compiler nothing to
    /// infer T from; since the default is null, readers must handle a missing weight.
    /// </summary>
    public static readonly ConfigurationKey<MetricAndImperialWeight> UserWeight = CreateConfigurationKey<MetricAndImperialWeight>("UserWeight", null);

    public static readonly ConfigurationKey<MetricAndImperialHeight> UserHeight = CreateConfigurationKey<MetricAndImperialHeight>("UserHeight", null);

    public static readonly ConfigurationKey<DateTime> LastWellbeingAccessTime = CreateConfigurationKey("LastWellbeingAccessTime", default(DateTime));

    /// <summary>
    /// Single construction point, so every key gets ServiceName as its first argument.
    /// </summary>
    private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName, T defaultValue)
    {
        return new ConfigurationKey<T>(ServiceName, configName, defaultValue);
    }
}
