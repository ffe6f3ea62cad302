namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the fitting parameters of a hearing instrument over FAPI.
    /// </summary>
    public interface IFittingParameters
    {
    }
}
