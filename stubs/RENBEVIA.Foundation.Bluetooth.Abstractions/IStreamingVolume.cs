// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Streaming volume as slider position.
    /// </summary>
    public interface IStreamingVolume
    {
        /// <summary>
        /// Slider position.
        /// </summary>
        int SliderValue { get; }
    }
}
