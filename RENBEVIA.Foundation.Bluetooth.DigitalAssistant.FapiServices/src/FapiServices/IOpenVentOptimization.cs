namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the open vent optimization of a hearing program over FAPI.
    /// </summary>
    public interface IOpenVentOptimization
    {
    }
}
