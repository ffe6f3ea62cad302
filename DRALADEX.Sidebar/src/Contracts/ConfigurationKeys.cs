/*
 * Defines typed configuration keys, each pairing a service-name string with a key name and a
 * default value, for the flight mode, hands-free, call control and motion detection features.
 */
using Component.Branding.Abstractions.Enums;
using Component.Contracts.Models;

namespace DRALADEX.Sidebar.Contracts;

public static class ConfigurationKeys
{
    /// <summary>
    /// Omitting defaultValue yields default(T), so the bool? key IsHandsFreeSupported defaults to
    /// null rather than false.
    /// </summary>
    private static ConfigurationKey<T> CreateConfigurationKey<T>(string serviceName, string configName, T defaultValue = default!) => 
        new(serviceName, configName, defaultValue);

    /// <summary>
    /// These service names must stay declared above the keys, because static fields initialize in
    /// textual order and a key built earlier would capture null; nameof makes each value equal its
    /// own field name.
    /// </summary>
    public static readonly string HandsFree = nameof(HandsFree);
    public static readonly string CallControl = nameof(CallControl);
    public static readonly string MotionDetectionName = nameof(MotionDetectionName);
    public static readonly string FlightModeName = nameof(FlightModeName);

    // Keys
    public static readonly ConfigurationKey<bool> CurrentFlightModeState = CreateConfigurationKey(FlightModeName, nameof(CurrentFlightModeState), false);
    public static readonly ConfigurationKey<bool?> IsHandsFreeSupported = CreateConfigurationKey<bool?>(HandsFree, nameof(IsHandsFreeSupported));
    public static readonly ConfigurationKey<bool> IsCallControlSupported = CreateConfigurationKey(CallControl, nameof(IsCallControlSupported), false);
    public static readonly ConfigurationKey<FeatureStatus> MotionDetectionState = CreateConfigurationKey(MotionDetectionName, nameof(MotionDetectionState), FeatureStatus.Unknown);
    public static readonly ConfigurationKey<FeatureStatus> FlightModeState = CreateConfigurationKey(FlightModeName, nameof(FlightModeState), FeatureStatus.Unknown);
    
}
