// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Hearing program of a hearing instrument.
    /// </summary>
    public enum ProgramId
    {
        Current,
        Universal
    }
}
