namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the region beam state of a hearing program over FAPI.
    /// </summary>
    public interface IRegionBeam
    {
    }
}
