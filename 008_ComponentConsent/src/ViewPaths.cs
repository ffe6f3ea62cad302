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
}
