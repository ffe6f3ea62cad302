namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads the general description of a hearing instrument over FAPI.
    /// </summary>
    public interface IGeneralHearingInstrumentDescription
    {
    }
}
