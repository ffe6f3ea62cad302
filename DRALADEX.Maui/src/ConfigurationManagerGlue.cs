using DRALADEX.Sidebar.Glue;
using Microsoft.Maui.Storage;

namespace DRALADEX.Maui;

/// <summary>
/// Keeps the sidebar's settings in the app's preferences.
/// </summary>
public class ConfigurationManagerGlue(IPreferences preferences) : IConfigurationManagerGlue
{
    /// <inheritdoc />
    public int LowBatteryIntervalTimeSelected
    {
        get => preferences.Get(nameof(LowBatteryIntervalTimeSelected), -1);
        set => preferences.Set(nameof(LowBatteryIntervalTimeSelected), value);
    }

    /// <inheritdoc />
    public int PowerOnDelayIntervalSelected
    {
        get => preferences.Get(nameof(PowerOnDelayIntervalSelected), -1);
        set => preferences.Set(nameof(PowerOnDelayIntervalSelected), value);
    }

    /// <inheritdoc />
    public bool IsDeviceBluetoothEnabled
    {
        get => preferences.Get(nameof(IsDeviceBluetoothEnabled), false);
        set => preferences.Set(nameof(IsDeviceBluetoothEnabled), value);
    }

    /// <inheritdoc />
    public bool IsAadEnabled
    {
        get => preferences.Get(nameof(IsAadEnabled), false);
        set => preferences.Set(nameof(IsAadEnabled), value);
    }
}
