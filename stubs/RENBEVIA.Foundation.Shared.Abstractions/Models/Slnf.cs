// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Direction of speech in loud noise focus.
    /// </summary>
    public enum Slnf
    {
        Auto,
        Front,
        Back,
        Left,
        Right
    }
}
