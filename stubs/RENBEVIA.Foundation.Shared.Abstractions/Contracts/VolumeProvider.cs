// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Contracts
{
    /// <summary>
    /// Creates volume values that hold only the slider position.
    /// </summary>
    public class VolumeProvider : IVolumeProvider
    {
        /// <summary>
        /// The volume at a slider position, without a percentage.
        /// </summary>
        public IVolume FromSlider(int sliderValue) => new SliderVolume { SliderValue = sliderValue };
    }
}
