// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Hearing-aid brand.
    /// </summary>
    public enum Brand
    {
        Unknown,
        BelmerexMore,
        QuabetixNeckbandMatrix,
        QuabetixNeckbandTier3
    }
}
