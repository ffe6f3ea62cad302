using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Component.Consent.Abstraction.Services;
using Component.Consent.Extensions;
using Component.Contracts;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;

namespace Component.Consent.ViewModels;

/// <summary>
/// Base of the consent screens: a language list, the chosen language and the legal text shown in
/// it. Choosing another language calls <see cref="OnLanguageChanged"/>.
/// </summary>
public abstract class BaseConsentViewModel<T> : INotifyPropertyChanged, INavigableTo
{
    private ObservableCollection<CultureInfo> _languages;
    private CultureInfo _selectedLanguage;
    private string _legalText;
    private string _title;

    protected BaseConsentViewModel(ILogger<T> logger)
    {
        Logger = logger;
    }

    /// <inheritdoc/>
    public event PropertyChangedEventHandler PropertyChanged;

    protected ILogger<T> Logger { get; }

    public ObservableCollection<CultureInfo> Languages
    {
        get => _languages;
        set => SetProperty(ref _languages, value);
    }

    public CultureInfo SelectedLanguage
    {
        get => _selectedLanguage;
        set
        {
            if (SetProperty(ref _selectedLanguage, value))
            {
                OnPropertyChanged(nameof(SelectedCulture));
                if (value != null)
                {
                    OnLanguageChanged(value).FireAndForgetSafeAsync();
                }
            }
        }
    }

    /// <summary>
    /// The chosen language under the name the consent views bind to.
    /// </summary>
    public CultureInfo SelectedCulture
    {
        get => SelectedLanguage;
        set => SelectedLanguage = value;
    }

    public string LegalText
    {
        get => _legalText;
        set => SetProperty(ref _legalText, value);
    }

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public virtual Task OnNavigatingTo(INavigationParameters parameters) => Task.CompletedTask;

    public virtual Task OnNavigatedTo(INavigationParameters parameters) => Task.CompletedTask;

    public virtual Task OnLanguageChanged(CultureInfo cultureInfo) => Task.CompletedTask;

    /// <summary>
    /// Offers the operational-consent languages with the user's language chosen, which loads the
    /// text through <see cref="OnLanguageChanged"/>.
    /// </summary>
    protected async Task LoadLanguages(IConsentTextService consentTextService)
    {
        Languages = new ObservableCollection<CultureInfo>(await consentTextService.GetAllOperationalConsentLanguages());
        SelectedLanguage = await consentTextService.GetUserSelectedCulture();
    }

    protected bool SetProperty<TValue>(ref TValue field, TValue value, [CallerMemberName] string propertyName = null)
    {
        if (Equals(field, value))
        {
            return false;
        }

        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
