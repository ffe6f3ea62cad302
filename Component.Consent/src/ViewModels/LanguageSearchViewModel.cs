using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Component.Contracts;
using Microsoft.Extensions.Logging;

namespace Component.Consent.ViewModels;

/// <summary>
/// The language search popup: the languages offered, the current one shown apart, and the one the
/// user picks as <see cref="BaseConsentViewModel{T}.SelectedLanguage"/>, which closes the popup.
/// </summary>
public class LanguageSearchViewModel : BaseConsentViewModel<LanguageSearchViewModel>
{
    private readonly IPopupNavigationService _popupNavigationService;
    private ObservableCollection<CultureInfo> _filteredLanguages;
    private string _nativeLangauge;
    private string _englishLangauge;
    private string _searchText;

    public LanguageSearchViewModel(ILogger<LanguageSearchViewModel> logger, IPopupNavigationService popupNavigationService) : base(logger)
    {
        _popupNavigationService = popupNavigationService;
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

    /// <summary>
    /// The typed search: <see cref="FilteredLanguages"/> keeps the languages whose native or
    /// English name contains it.
    /// </summary>
    public string SearchText
    {
        get => _searchText;
        set
        {
            if (SetProperty(ref _searchText, value))
            {
                FilteredLanguages = new ObservableCollection<CultureInfo>(Languages.Where(language => string.IsNullOrWhiteSpace(value)
                    || language.NativeName.Contains(value.Trim(), System.StringComparison.OrdinalIgnoreCase)
                    || language.EnglishName.Contains(value.Trim(), System.StringComparison.OrdinalIgnoreCase)));
            }
        }
    }

    public override Task OnLanguageChanged(CultureInfo cultureInfo) => _popupNavigationService.RemovePopupAsync();
}
