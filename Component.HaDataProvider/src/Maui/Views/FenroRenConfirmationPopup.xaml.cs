using System.Diagnostics.CodeAnalysis;

namespace Component.HaDataProvider.Maui.Views;

/// <summary>
/// Asks before the partner's wearing-time consent is withdrawn; its binding context is the consent
/// page's view model, which shows it.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class FenroRenConfirmationPopup : ContentView
{
    public FenroRenConfirmationPopup()
    {
        InitializeComponent();
    }
}
