namespace Component.Contracts.Models
{
    /// <summary>
    /// Information read from the paired device.
    /// </summary>
    public class DeviceInformationDto
    {
    }
}
