using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.Extensions.Logging;

namespace Component.Consent.ViewModels;

/// <summary>
/// The language search popup: the languages offered, the current one shown apart, and the one the
/// user picks as <see cref="BaseConsentViewModel{T}.SelectedLanguage"/>.
/// </summary>
public class LangauageSearchViewModel : BaseConsentViewModel<LangauageSearchViewModel>
{
    private ObservableCollection<CultureInfo> _filteredLanguages;
    private string _nativeLangauge;
    private string _englishLangauge;

    public LangauageSearchViewModel(ILogger<LangauageSearchViewModel> logger) : base(logger)
    {
    }

    public ObservableCollection<CultureInfo> FilteredLanguages
    {
        get => _filteredLanguages;
        set => SetProperty(ref _filteredLanguages, value);
    }

    public string NativeLangauge
    {
        get => _nativeLangauge;
        set => SetProperty(ref _nativeLangauge, value);
    }

    public string EnglishLangauge
    {
        get => _englishLangauge;
        set => SetProperty(ref _englishLangauge, value);
    }
}
