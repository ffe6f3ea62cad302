namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the receiver type preset of a hearing instrument over FAPI.
    /// </summary>
    public interface IAutomaticReceiverDetection
    {
    }
}
