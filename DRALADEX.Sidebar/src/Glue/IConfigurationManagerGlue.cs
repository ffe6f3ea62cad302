namespace DRALADEX.Sidebar.Glue;

/// <summary>
/// Handles communications of configurations with RemoteTuningAssistant.
/// </summary>
public interface IConfigurationManagerGlue
{
    /// <summary>
    /// Gets or sets low battery interval time selected.
    /// </summary>
    int LowBatteryIntervalTimeSelected { get; set; }

    /// <summary>
    /// Gets or sets power on delay interval selected.
    /// </summary>
    int PowerOnDelayIntervalSelected { get; set; }

    /// <summary>
    /// Gets or Sets the IsDeviceBluetoothEnabled Value.
    /// </summary>
    bool IsDeviceBluetoothEnabled { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether IsAAD is enabled.
    /// </summary>
    bool IsAadEnabled { get; set; }
}
