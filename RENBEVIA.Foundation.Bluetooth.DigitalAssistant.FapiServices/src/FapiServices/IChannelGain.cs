namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the channel gains of a hearing program over FAPI.
    /// </summary>
    public interface IChannelGain
    {
    }
}
