using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.RemoteControl.Models;

/// <summary>
/// A streaming volume given as slider position.
/// </summary>
internal class StreamingVolume(int sliderValue) : IStreamingVolume
{
    /// <summary>
    /// Slider position.
    /// </summary>
    public int SliderValue { get; } = sliderValue;
}
