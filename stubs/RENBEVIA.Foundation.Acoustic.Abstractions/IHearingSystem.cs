// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Acoustic.Abstractions
{
    /// <summary>
    /// A hearing system reached over the acoustic link.
    /// </summary>
    public interface IHearingSystem
    {
    }
}
