// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Contracts
{
    /// <summary>
    /// Sound balance of a hearing instrument as slider position and percentage.
    /// </summary>
    public interface ISoundBalance
    {
        /// <summary>
        /// Slider position.
        /// </summary>
        int? SliderValue { get; set; }

        /// <summary>
        /// Value in percent.
        /// </summary>
        int? Percentage { get; set; }
    }
}
