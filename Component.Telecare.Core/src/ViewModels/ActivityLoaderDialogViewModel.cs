namespace Component.Telecare.Core.ViewModels;

/// <summary>
/// The loader dialog shown while Telecare data loads: the text under the spinner.
/// </summary>
public class ActivityLoaderDialogViewModel
{
    public string LoaderText { get; set; }
}
