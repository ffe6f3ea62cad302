using System;
using Component.Wellbeing.Contracts.Models;
using Component.Contracts.Models;

namespace Component.Wellbeing.Data.DeviceReadout;

/// <summary>
/// Provides static references to component local configuration keys.
/// </summary>
public static class ConfigurationKeys
{

  /// <summary>
  /// Prefix for the keys built by CreateConfigurationKey; EstimationGapTimeSpan repeats this value
  /// as a literal, so changing it here moves only the keys made by the factory.
  /// </summary>
  public const string ServiceName = "DeviceInteraction";

  // Factory function to create ConfigurationKey<T> for default values
  private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName)
  {
    // Every key made here defaults to default(T): 0 for the operation time and DateTime.MinValue
    // for the timestamps, so readers must treat those as "not yet stored".
    return new ConfigurationKey<T>(ServiceName, configName, default);
  }

  /// <summary>
  /// Stores the (14 bit) tick-time representing the duration of the calculation of the latest received fit-packet.
  /// </summary>
  public static readonly ConfigurationKey<int> LatestFitPacketOperationTime = CreateConfigurationKey<int>("LatestFitPacketOperationTime");

  /// <summary>
  /// Stores the date and time representing when the latest (known) fit-packet was received.
  /// </summary>
  public static readonly ConfigurationKey<DateTime> LatestFitPacketReceived = CreateConfigurationKey<DateTime>("LatestFitPacketReceived");

  /// <summary>
  /// Stores the date and time representing when the latest DataLoggingReset was detected on the device.
  /// </summary>
  public static readonly ConfigurationKey<DateTime> LatestDataLoggingReset = CreateConfigurationKey<DateTime>("LatestDataLoggingReset");

  /// <summary>
  /// Time span added when estimating data for missed timeslots (old data).
  /// </summary>
  public static readonly ConfigurationKey<TimeSpan> EstimationGapTimeSpan = new ConfigurationKey<TimeSpan>("DeviceInteraction", "EstimationGapTimeSpan", TimeSpan.FromMinutes(60));

  /// <summary>
  /// Total duration in hours of missed operation since last processing.
  /// Used to adjust the duration of activity events to account for this missed operation.
  /// </summary>
  public static readonly ConfigurationKey<double> MissedOperationTimeHours = new ConfigurationKey<double>("Wellbeing", "MissedOperationTimeHours", 0);

  /// <summary>
  /// Total amount of time for <see cref="LongTermActivity"/>, lifetime.
  /// </summary>
  public static readonly ConfigurationKey<LongTermActivity> TotalLongTermActivity = new("Wellbeing", "TotalLongTermActivity", null);

  /// <summary>
  /// Last known serial number - used to retrieve device state if it is not currently connected.
  /// </summary>
  public static readonly ConfigurationKey<string> LatestSerialNumber = new("Wellbeing", "LatestSerialNumber", null);

}
