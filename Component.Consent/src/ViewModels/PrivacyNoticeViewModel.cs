/*
 * Loads the privacy notice in the user's language. On navigation it fills the language list from
 * the consent text service, reads the user's selected culture, then fetches that culture's legal
 * text and title. A later language change fetches only the text and title again.
 */
using Component.Consent.Abstraction.Services;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;

namespace Component.Consent.ViewModels;
public class PrivacyNoticeViewModel : BaseConsentViewModel<PrivacyNoticeViewModel>
{
    private readonly IConsentTextService _consentTextService;

    public PrivacyNoticeViewModel(ILogger<PrivacyNoticeViewModel> logger, IConsentTextService consentTextService) : base(logger)
    {
        _consentTextService = consentTextService;
    }

    public override async Task OnNavigatedTo(INavigationParameters parameters)
    {
        IEnumerable<CultureInfo> operationalLangauges = await _consentTextService.GetAllOperationalConsentLanguages();

        // Each navigation builds Languages as a new collection rather than adding to the old one.
        Languages = new ObservableCollection<CultureInfo>(operationalLangauges);

        SelectedLanguage = await _consentTextService.GetUserSelectedCulture();

        // SelectedLanguage must be set first, because the notice is requested in that culture.
        var privacyNotice = await _consentTextService.GetPrivacyNoticeLegalText(SelectedLanguage);

        LegalText = privacyNotice.Text;

        Title = privacyNotice.Title;
    }

    /// <summary>
    /// Leaves SelectedLanguage and Languages unchanged. Only the shown text and title switch to the
    /// given culture.
    /// </summary>
    public override async Task OnLanguageChanged(CultureInfo cultureInfo)
    {
        var privacyNotice = await _consentTextService.GetPrivacyNoticeLegalText(cultureInfo);

        LegalText = privacyNotice.Text;

        Title = privacyNotice.Title;
    }
}
