// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Temporary mode of a hearing instrument.
    /// </summary>
    public enum TemporaryHearingInstrumentSetting
    {
        Silent,
        Active,
        Music,
        Relax,
        Mode_Active,
        Mode_Comfort,
        Mode_Music,
        Mode_Relax
    }
}
