namespace Component.Contracts.Models
{
    /// <summary>
    /// A hearing aid found during Bluetooth discovery.
    /// </summary>
    public class DiscoveredDeviceDto
    {
    }
}
