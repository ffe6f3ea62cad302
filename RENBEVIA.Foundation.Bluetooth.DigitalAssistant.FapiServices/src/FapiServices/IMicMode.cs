namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the microphone mode of a hearing program over FAPI.
    /// </summary>
    public interface IMicMode
    {
    }
}
