// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Hearing-aid hardware platform.
    /// </summary>
    public enum Platform
    {
        Unknown,
        P4,
        Marin,
        HIC3,
        iOS
    }
}
