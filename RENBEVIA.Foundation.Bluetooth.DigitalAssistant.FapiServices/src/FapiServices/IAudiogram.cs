namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the audiogram of a hearing instrument over FAPI.
    /// </summary>
    public interface IAudiogram
    {
    }
}
