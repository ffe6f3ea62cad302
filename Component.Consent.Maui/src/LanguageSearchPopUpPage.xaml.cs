using System.Diagnostics.CodeAnalysis;
using Mopups.Pages;

namespace Component.Consent.Maui.Views;

/// <summary>
/// The language search popup: the current language, a search field and the languages to pick
/// from; its binding context is the <see cref="ViewModels.LanguageSearchViewModel"/> that the
/// language row hands in.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class LanguageSearchPopUpPage : PopupPage
{
    public LanguageSearchPopUpPage()
    {
        InitializeComponent();
    }
}
