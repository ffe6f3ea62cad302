/*
 * Code-behind for a two-field code entry that moves focus between the fields as text is typed or
 * cleared, refreshing the view model's OK button state after each change.
 */
using Component.Telecare.Connection.ViewModels;

namespace Component.Telecare.Connection.MAUI.Views;

public partial class CodeEntryPage
{
    private readonly CodeEntryViewModel _viewModel;

    public CodeEntryPage(CodeEntryViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = _viewModel = viewModel;
    }

    public const int TextLimit = 3;

    private void LeftEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        // A fourth character in the left field is copied into the right field, where typing
        // continues.
        if (!string.IsNullOrEmpty(LeftEntry.Text) && LeftEntry.Text.Length > TextLimit)
        {
            RightEntry.Text = e.NewTextValue[^1..];
            SetFocusToEndOfText(RightEntry);
        }

        _viewModel.SetOkButtonState();
    }

    private void RightEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        // An emptied right field sends focus back to the left.
        if (string.IsNullOrEmpty(RightEntry.Text))
        {
            SetFocusToEndOfText(LeftEntry);
        }

        _viewModel.SetOkButtonState();
    }

    private void SetFocusToEndOfText(object sender)
    {
        if (sender is not Entry entry)
        {
            return;
        }

        entry.Focus();
        // Placing the cursor at the end makes further typing append.
        if (entry.Text != null)
        {
            entry.CursorPosition = entry.Text.Length;
        }
    }
}
