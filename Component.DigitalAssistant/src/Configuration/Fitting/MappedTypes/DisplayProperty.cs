using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.DigitalAssistant.Configuration.Fitting.MappedTypes;

/// <summary>
/// One row of the context information page: a hearing-aid value for the left and the right side.
/// </summary>
public partial class DisplayProperty : ObservableObject
{
    [ObservableProperty]
    private string _propertyName;

    [ObservableProperty]
    private string _valueLeft;

    [ObservableProperty]
    private string _valueRight;
}
