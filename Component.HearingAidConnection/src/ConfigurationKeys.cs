/*
 * Defines the typed configuration keys this component reads: three under its own service name and
 * four under a separate hearing-aids information service. Each key pairs a service name with a
 * configuration name and is built through one of two private helpers.
 */
using Component.Contracts.Models;

namespace Component.HearingAidConnection;

public static class ConfigurationKeys
{
  private const string ServiceName = "HearingAidConnection";

  /// <summary>
  /// Builds a key under this component's own service name, with no default value.
  /// </summary>
  private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName)
  {
    return new ConfigurationKey<T>(ServiceName, configName);
  }

  private static ConfigurationKey<T> CreateConfigurationKey<T>(string serviceName, string configName,
    T? defaultValue = default)
  {
    return new ConfigurationKey<T>(serviceName, configName, defaultValue);
  }

  /// <summary>
  /// Static fields initialize in textual order, so this must stay above the four keys that use it,
  /// or they would be built with a null service name.
  /// </summary>
  public static readonly string HearingAidsInfoServiceName = "HearingAidsInformation";

  /// <summary>
  /// The key name comes from nameof, so renaming this field changes the configuration name it reads
  /// and writes.
  /// </summary>
  public static readonly ConfigurationKey<Guid> LeftHearingAidGuid = CreateConfigurationKey<Guid>(nameof(LeftHearingAidGuid));

  public static readonly ConfigurationKey<Guid> RightHearingAidGuid = CreateConfigurationKey<Guid>(nameof(RightHearingAidGuid));

  public static readonly ConfigurationKey<string> PagePathToNavigateAfterHearingAidConnection = CreateConfigurationKey<string>(
    nameof(PagePathToNavigateAfterHearingAidConnection));

  public static readonly ConfigurationKey<string?> LeftBluetoothGuid =
									CreateConfigurationKey<string?>(HearingAidsInfoServiceName, "LeftGuid");

  public static readonly ConfigurationKey<string?> RightBluetoothGuid =
    CreateConfigurationKey<string?>(HearingAidsInfoServiceName, "RightGuid");

  public static readonly ConfigurationKey<string?> LeftAcousticGuid =
    CreateConfigurationKey<string?>(HearingAidsInfoServiceName, "LeftArcGuid");

  public static readonly ConfigurationKey<string?> RightAcousticGuid =
    CreateConfigurationKey<string?>(HearingAidsInfoServiceName, "RightArcGuid");
}
