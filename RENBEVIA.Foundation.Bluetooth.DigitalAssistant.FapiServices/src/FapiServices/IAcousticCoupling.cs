namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the acoustic coupling of a hearing instrument over FAPI.
    /// </summary>
    public interface IAcousticCoupling
    {
    }
}
