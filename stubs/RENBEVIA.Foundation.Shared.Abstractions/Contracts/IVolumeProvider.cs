// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Contracts
{
    /// <summary>
    /// Creates volume values.
    /// </summary>
    public interface IVolumeProvider
    {
        /// <summary>
        /// The volume at a slider position.
        /// </summary>
        IVolume FromSlider(int sliderValue);
    }
}
