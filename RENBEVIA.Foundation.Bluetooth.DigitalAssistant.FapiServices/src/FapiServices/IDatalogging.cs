namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the data logging snapshot of a hearing instrument over FAPI.
    /// </summary>
    public interface IDatalogging
    {
    }
}
