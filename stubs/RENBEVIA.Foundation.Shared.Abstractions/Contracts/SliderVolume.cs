// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Contracts
{
    /// <summary>
    /// A volume given as slider position.
    /// </summary>
    public class SliderVolume : IVolume
    {
        /// <summary>
        /// Slider position.
        /// </summary>
        public int? SliderValue { get; set; }

        /// <summary>
        /// Value in percent.
        /// </summary>
        public int? Percentage { get; set; }

        /// <summary>
        /// The slider position as text.
        /// </summary>
        public override string ToString() => $"Slider {SliderValue}";
    }
}
