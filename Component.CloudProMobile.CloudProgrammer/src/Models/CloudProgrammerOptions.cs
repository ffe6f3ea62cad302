namespace Component.CloudProMobile.CloudProgrammer.Models;

/// <summary>
/// Timeouts are in milliseconds unless the property name ends in Sec.
/// </summary>
public class CloudProgrammerOptions
{
    /// <summary>
    ///  Gets or sets a value indicating whether hub should try automatically to reconnect after the initial connection attempt failed for whatever reason
    /// </summary>
    public bool SignalRAutoReconnectEnabled { get; set; } = true;

    /// <summary>
    ///  Gets or sets a value in milliseconds indicating the timeout for the hub to make a reconnect attempt after a connection failure
    /// </summary>
    public int SignalRReconnectTimeout { get; set; } = 2000;

    /// <summary>
    ///  Gets or sets a value in milliseconds indicating the timeout for the hub to establish a connection
    /// </summary>
    public int SignalRHubConnectionTimeout { get; set; } = 8000;

    /// <summary>
    /// Gets or sets the Time out value in ms for connection between PC and hearing aid over BT
    /// </summary>
    public int BluetoothConnectionTimeout { get; set; } = 5000;

    /// <summary>
    /// Gets or sets retry count for BLE temporary connection errors
    /// </summary>
    public int HearingAidConnectAndInitRetryCount { get; set; } = 6;

    /// <summary>
    /// Gets or sets a value in milliseconds indicating the period of time after which we will interrogate the state of the process
    /// to check if we are hanging.
    /// </summary>
    public double HubConnectionDeadlockErrorTimeout { get; set; } = 350000;

    /// <summary>
    /// Gets or sets a value in seconds indicating the period of time after which we will throw an inactive session exception
    /// </summary>
    public int HubConnectionCloseOnIncactivityTimeoutSec { get; set; } = 900;
}
