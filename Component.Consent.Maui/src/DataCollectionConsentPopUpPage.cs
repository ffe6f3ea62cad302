/*
 * A Mopups popup page for data-collection consent, excluded from code-coverage measurement.
 */
using Mopups.Pages;
using System.Diagnostics.CodeAnalysis;

namespace Component.Consent.Maui.Views;

[ExcludeFromCodeCoverage]
public partial class DataCollectionConsentPopUpPage : PopupPage
{
    public DataCollectionConsentPopUpPage()
    {
        // Builds the page's declared controls when the page is constructed.
        InitializeComponent();
    }
}
