// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Label that names what a program is for.
    /// </summary>
    public enum ProgramNameLabel
    {
        ALL_PROGRAMS,
        Tinnitus
    }
}
