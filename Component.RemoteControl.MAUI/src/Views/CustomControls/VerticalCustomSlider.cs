namespace Component.RemoteControl.MAUI.Views.CustomControls;

/// <summary>
/// The slider inside a VerticalSlider; the platform handler reports touches and snapped values
/// through it.
/// </summary>
public class VerticalCustomSlider : Slider
{
    /// <summary>
    /// Half the height of the platform thumb, set by the platform handler.
    /// </summary>
    public double InitialThumbHeightOffset { get; set; }

    /// <summary>
    /// Raised when the platform slider's progress changed.
    /// </summary>
    public event EventHandler ProgressChanged;

    /// <summary>
    /// The user let go of the slider.
    /// </summary>
    public void OnSliderStopTrackingTouch()
    {
        ((ISlider)this).DragCompleted();
    }

    /// <summary>
    /// The platform slider moved to the given value.
    /// </summary>
    public void OnSliderValueChanged(double value)
    {
        Value = value;
    }

    /// <summary>
    /// The platform slider's progress changed.
    /// </summary>
    public void OnProgressChanged()
    {
        ProgressChanged?.Invoke(this, EventArgs.Empty);
    }
}
