/*
 * Holds streaming state that the remote control view binds to. Every setter stores its value
 * through the base class's Set, and stopping active streaming also drives whether the sliders are
 * shown.
 */
using Component.RemoteControl.Helpers;

namespace Component.RemoteControl.Models;

internal class StreamingData : BindableBase
{
    private bool _isActiveStreamingStopped;
    private bool _showStreamingSliders;
    private double _obleVolumeSliderValue;
    private double _obleVolumeSliderMax;
    private bool _isConnectTvSourceButtonVisible;

    public bool IsActiveStreamingStopped
    {
        get
        {
            return _isActiveStreamingStopped;
        }
        // Setting this also sets ShowStreamingSliders to the opposite value, so stopping streaming
        // hides the sliders and resuming shows them. Writing ShowStreamingSliders directly
        // afterwards can make the two values disagree.
        set
        {
            Set(ref _isActiveStreamingStopped, value);
            ShowStreamingSliders = !value;
        }
    }

    public bool ShowStreamingSliders
    {
        get
        {
            return _showStreamingSliders;
        }
        set
        {
            Set(ref _showStreamingSliders, value);
        }
    }

    public double ObleVolumeSliderValue
    {
        get
        {
            return _obleVolumeSliderValue;
        }
        set
        {
            Set(ref _obleVolumeSliderValue, value);
        }
    }
    /// <summary>
    /// Kept as a separate bindable value so the slider range can change independently of its
    /// position.
    /// </summary>
    public double ObleVolumeSliderMax
    {
        get
        {
            return _obleVolumeSliderMax;
        }
        set
        {
            Set(ref _obleVolumeSliderMax, value);
        }
    }

    public bool IsConnectTvSourceButtonVisible
    {
        get
        {
            return _isConnectTvSourceButtonVisible;
        }
        set
        {
            Set(ref _isConnectTvSourceButtonVisible, value);
        }
    }
}
