using System.Windows.Input;

namespace Component.Consent.ViewModels;

/// <summary>
/// A dialog as its caller fills it: icon, title, message and the confirm and cancel actions.
/// </summary>
public class DialogAndPopUpPageViewModel
{
    public string ImageSource { get; set; }

    public bool IsDestructive { get; set; }

    public bool TitleViewVisibility { get; set; }

    public string Title { get; set; }

    public string Message { get; set; }

    public bool IsCancelButtonVisible { get; set; }

    public string CancelText { get; set; }

    public ICommand CancelCommand { get; set; }

    public string ConfirmText { get; set; }

    public ICommand ConfirmCommand { get; set; }
}
