/*
 * Holds the typed configuration keys for the lessons component, which are a restart flag, the left
 * and right hearing-device data, a lesson rating and a pairing type. Every key comes from one
 * factory that pairs the fixed service name with the field's own name, taken via nameof.
 */
using Component.Contracts.Models;
using Component.Telecare.Lessons.Models;

namespace Component.Telecare.Lessons;

public static class ConfigurationKeys
{
    const string ServiceName = "Telecare.Lessons";

    /// <summary>
    /// Because callers pass nameof of the field, renaming a field also renames its key, so values
    /// saved under the old name are no longer found.
    /// </summary>
    static ConfigurationKey<T> CreateConfigurationKey<T>(string configName)
    {
        return new ConfigurationKey<T>(ServiceName, configName);
    }
    
    public static readonly ConfigurationKey<bool> IsLessonRestarted = CreateConfigurationKey<bool>(nameof(IsLessonRestarted));
    public static readonly ConfigurationKey<HearingProductDataRaw> LeftHearingDeviceData = CreateConfigurationKey<HearingProductDataRaw>(nameof (LeftHearingDeviceData));
    public static readonly ConfigurationKey<HearingLessonRating> HearingLessonRating =  CreateConfigurationKey<HearingLessonRating>(nameof (HearingLessonRating));
    public static readonly ConfigurationKey<HearingProductDataRaw> RightHearingDeviceData = CreateConfigurationKey<HearingProductDataRaw>(nameof (RightHearingDeviceData));
    public static readonly ConfigurationKey<PairingType> PairingType = CreateConfigurationKey<PairingType>(nameof (PairingType));
}
