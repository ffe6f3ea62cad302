// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Side of a hearing instrument.
    /// </summary>
    public enum Side
    {
        Invalid = -1,
        Unknown,
        None,
        Left,
        Right,
        BinauralLeftSide,
        BinauralRightSide
    }
}
