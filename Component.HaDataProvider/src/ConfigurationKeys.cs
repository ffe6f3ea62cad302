/*
 * Declares the typed configuration keys for FenroRen consent, hearing-aid serial-number validity
 * and the serial numbers themselves. Four keys are stored under the HaDataProvider service name,
 * and the two serial-number keys use a separate service name.
 */
using Component.Contracts.Models;

namespace Component.HaDataProvider;

public static class ConfigurationKeys
{
    #region Hiserialnumber

    private const string ServiceName = "HaDataProvider";

    /// <summary>
    /// Static readonly fields are initialized in textual order, so this field must stay above the
    /// serial-number keys; if it moved below them, they would be built with a null service name.
    /// </summary>
    public static readonly string HiSerialNumberServiceName = "DataProviderHiSerialNumber";

    public static readonly ConfigurationKey<bool> ConsentGrantedForFenroRen = CreateConfigurationKey<bool>(nameof(ConsentGrantedForFenroRen));

    public static readonly ConfigurationKey<bool> ConsentSyncedWithFenroRen = CreateConfigurationKey<bool>(nameof(ConsentSyncedWithFenroRen));

    public static readonly ConfigurationKey<bool> IsHearingAidsSerialNumberValid = CreateConfigurationKey<bool>(nameof(IsHearingAidsSerialNumberValid));

    public static readonly ConfigurationKey<int> PreviousNumberTwo = CreateConfigurationKey<int>(nameof(PreviousNumberTwo));

    /// <summary>
    /// Uses the two-argument overload so that the key is grouped under HiSerialNumberServiceName
    /// instead of ServiceName.
    /// </summary>
    public static readonly ConfigurationKey<string> SerialNumberRight = CreateConfigurationKey<string>(HiSerialNumberServiceName, nameof(SerialNumberRight));

    public static readonly ConfigurationKey<string> SerialNumberLeft = CreateConfigurationKey<string>(HiSerialNumberServiceName, nameof(SerialNumberLeft));

    private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName)
    {
        // The third argument is default(T): false for bool, 0 for int and null for string. The
        // null-forgiving operator only silences nullable warnings.
        return new ConfigurationKey<T>(ServiceName, configName, default!);
    }

    private static ConfigurationKey<T> CreateConfigurationKey<T>(string serviceName, string configName)
    {
        return new ConfigurationKey<T>(serviceName, configName, default!);
    }
    #endregion
}
