namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the type identification of a hearing instrument over FAPI.
    /// </summary>
    public interface IDeviceIdentification
    {
    }
}
