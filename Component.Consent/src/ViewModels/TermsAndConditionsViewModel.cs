using Component.Consent.Abstraction.Services;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;
using System.Globalization;
using System.Threading.Tasks;

namespace Component.Consent.ViewModels;
/// <summary>
/// Shows the terms and conditions in one language at a time and reloads their title and text
/// whenever the chosen language changes.
/// </summary>
public class TermsAndConditionsViewModel : BaseConsentViewModel<TermsAndConditionsViewModel>
{
    private readonly IConsentTextService _consentTextService;

    public TermsAndConditionsViewModel(ILogger<TermsAndConditionsViewModel> logger, IConsentTextService consentTextService) : base(logger)
    {
        _consentTextService = consentTextService;
    }

    public override Task OnNavigatedTo(INavigationParameters parameters) => LoadLanguages(_consentTextService);

    public override async Task OnLanguageChanged(CultureInfo cultureInfo)
    {
        var termsAndConditions = await _consentTextService.GetTermsAndConditionLegalText(cultureInfo);

        LegalText = termsAndConditions.Text;

        Title = termsAndConditions.Title;
    }
}
