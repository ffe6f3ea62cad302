using System.Windows.Input;

namespace Component.RemoteControl.MAUI.Views.CustomControls;

/// <summary>
/// A slider turned upright over an optional background image; when the user lets go, the value is
/// written back and ValueChangedCommand runs with it.
/// </summary>
public class VerticalSlider : ContentView
{
    /// <summary>
    /// Bindable property of BackgroundImage.
    /// </summary>
    public static readonly BindableProperty BackgroundImageProperty =
        BindableProperty.Create(nameof(BackgroundImage), typeof(string), typeof(VerticalSlider));

    /// <summary>
    /// Bindable property of IsBackgroundImageAvailable.
    /// </summary>
    public static readonly BindableProperty IsBackgroundImageAvailableProperty =
        BindableProperty.Create(nameof(IsBackgroundImageAvailable), typeof(bool), typeof(VerticalSlider), false);

    /// <summary>
    /// Bindable property of SemanticDescription.
    /// </summary>
    public static readonly BindableProperty SemanticDescriptionProperty =
        BindableProperty.Create(nameof(SemanticDescription), typeof(string), typeof(VerticalSlider));

    /// <summary>
    /// Bindable property of Maximum.
    /// </summary>
    public static readonly BindableProperty MaximumProperty =
        BindableProperty.Create(nameof(Maximum), typeof(double), typeof(VerticalSlider), 1d);

    /// <summary>
    /// Bindable property of Value.
    /// </summary>
    public static readonly BindableProperty ValueProperty =
        BindableProperty.Create(nameof(Value), typeof(double), typeof(VerticalSlider), 0d, BindingMode.TwoWay);

    /// <summary>
    /// Bindable property of ValueChangedCommand.
    /// </summary>
    public static readonly BindableProperty ValueChangedCommandProperty =
        BindableProperty.Create(nameof(ValueChangedCommand), typeof(ICommand), typeof(VerticalSlider));

    /// <summary>
    /// Bindable property of SliderAutomationId.
    /// </summary>
    public static readonly BindableProperty SliderAutomationIdProperty =
        BindableProperty.Create(nameof(SliderAutomationId), typeof(string), typeof(VerticalSlider));

    public VerticalSlider()
    {
        var backgroundImage = new Image { Aspect = Aspect.Fill, InputTransparent = true };
        backgroundImage.SetBinding(Image.SourceProperty, new Binding(nameof(BackgroundImage), source: this));
        backgroundImage.SetBinding(IsVisibleProperty, new Binding(nameof(IsBackgroundImageAvailable), source: this));

        Slider = new VerticalCustomSlider { Rotation = -90 };
        Slider.SetBinding(Microsoft.Maui.Controls.Slider.MaximumProperty, new Binding(nameof(Maximum), source: this));
        Slider.SetBinding(Microsoft.Maui.Controls.Slider.ValueProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
        Slider.SetBinding(AutomationIdProperty, new Binding(nameof(SliderAutomationId), source: this));
        Slider.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(SemanticDescription), source: this));
        Slider.DragCompleted += OnDragCompleted;

        Content = new Grid { Children = { backgroundImage, Slider } };
    }

    /// <summary>
    /// The image shown behind the slider.
    /// </summary>
    public string BackgroundImage
    {
        get => (string)GetValue(BackgroundImageProperty);
        set => SetValue(BackgroundImageProperty, value);
    }

    /// <summary>
    /// Whether the background image is shown.
    /// </summary>
    public bool IsBackgroundImageAvailable
    {
        get => (bool)GetValue(IsBackgroundImageAvailableProperty);
        set => SetValue(IsBackgroundImageAvailableProperty, value);
    }

    /// <summary>
    /// What a screen reader says for the slider.
    /// </summary>
    public string SemanticDescription
    {
        get => (string)GetValue(SemanticDescriptionProperty);
        set => SetValue(SemanticDescriptionProperty, value);
    }

    /// <summary>
    /// The top of the slider's range; the bottom is 0.
    /// </summary>
    public double Maximum
    {
        get => (double)GetValue(MaximumProperty);
        set => SetValue(MaximumProperty, value);
    }

    /// <summary>
    /// The slider's value.
    /// </summary>
    public double Value
    {
        get => (double)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    /// <summary>
    /// Runs with the new value when the user lets go of the slider.
    /// </summary>
    public ICommand ValueChangedCommand
    {
        get => (ICommand)GetValue(ValueChangedCommandProperty);
        set => SetValue(ValueChangedCommandProperty, value);
    }

    /// <summary>
    /// The automation id of the inner slider.
    /// </summary>
    public string SliderAutomationId
    {
        get => (string)GetValue(SliderAutomationIdProperty);
        set => SetValue(SliderAutomationIdProperty, value);
    }

    /// <summary>
    /// The inner slider.
    /// </summary>
    public VerticalCustomSlider Slider { get; }

    private void OnDragCompleted(object sender, EventArgs e)
    {
        var value = Math.Round(Slider.Value);
        if (ValueChangedCommand?.CanExecute(value) == true)
        {
            ValueChangedCommand.Execute(value);
        }
    }
}
