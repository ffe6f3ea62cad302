namespace Component.Consent;

/// <summary>
/// Paths under which the consent views are registered for navigation.
/// </summary>
public static class ViewPaths
{
    public const string ConsentSettings = nameof(ConsentSettings);
    public const string FeaturePrivacySettings = nameof(FeaturePrivacySettings);
    public const string PrivacyNoticePage = nameof(PrivacyNoticePage);
    public const string TermsAndConditionsPage = nameof(TermsAndConditionsPage);
    public const string ConsentSwitchPage = nameof(ConsentSwitchPage);
    public const string LangaugeSearch = nameof(LangaugeSearch);
    public const string DataCollectionConsentPopUp = nameof(DataCollectionConsentPopUp);
    public const string DataCollectionConsentPage = nameof(DataCollectionConsentPage);
    public const string DataCollectionThankYouPage = nameof(DataCollectionThankYouPage);
    public const string DataCollectionNoProblemPage = nameof(DataCollectionNoProblemPage);
    public const string OperationalConsentPage = nameof(OperationalConsentPage);
    public const string WelcomePage = nameof(WelcomePage);
    public const string WebViewPopUp = nameof(WebViewPopUp);
    public const string DialogAndPopUp = nameof(DialogAndPopUp);
    public const string ToastMessage = nameof(ToastMessage);
}
