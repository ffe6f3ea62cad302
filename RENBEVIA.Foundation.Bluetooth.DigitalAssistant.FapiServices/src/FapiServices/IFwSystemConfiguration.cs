namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the firmware system configuration of a hearing instrument over FAPI.
    /// </summary>
    public interface IFwSystemConfiguration
    {
    }
}
