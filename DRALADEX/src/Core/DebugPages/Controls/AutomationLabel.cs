namespace DRALADEX.Core.DebugPages.Controls;

public class AutomationLabel : Label
{
    /// <summary>
    /// Registered under the name AutomationId. Changes are copied to the base Element.AutomationId
    /// in OnAutomationIdChanged.
    /// </summary>
    public static readonly BindableProperty AutomationIdProperty = BindableProperty.Create(
        nameof(AutomationId), typeof(string), typeof(AutomationLabel), propertyChanged: OnAutomationIdChanged);

    /// <summary>
    /// Gets or sets the accessibility ID for this label.
    /// Due to a bug in Xamarin, we have to manually set the id on the labels to get automation
    /// works properly 
    /// https://github.com/xamarin/Xamarin.Forms/issues/1516
    /// </summary>
    public new string AutomationId
    {
        get => (string)GetValue(AutomationIdProperty);
        set => SetValue(AutomationIdProperty, value);
    }

    private static void OnAutomationIdChanged(
        BindableObject bindable,
        object oldValue,
        object newValue)
    {
        var label = (bindable as Label)!;
        // Assigned through the Label type, so this sets the base property, not the new one, and
        // does not call back into this handler.
        label.AutomationId = newValue as string;
    }
}
