using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;

namespace Component.Consent.Configurations;

/// <summary>
/// The consent of the digital assistant: asked on the operational consent page before the
/// assistant is activated, its data-collection consent on the data-collection consent page.
/// </summary>
public class DigitalAssistantConsentConfiguration : IConsentConfiguration
{
    /// <inheritdoc />
    public string[] FeaturesSupported { get; set; } = ["DigitalAssistant"];

    /// <inheritdoc />
    public ConsentStatus OperationalConsentStatus { get; set; }

    /// <inheritdoc />
    public ConsentStatus DataCollectionConsentStatus { get; set; }

    /// <inheritdoc />
    public bool IsOperationalConsentMandatory { get; set; } = true;

    /// <inheritdoc />
    public UiInfo UiInfo { get; set; } = new(ViewPaths.OperationalConsentPage, ViewPaths.DataCollectionConsentPage);

    /// <inheritdoc />
    public SubConsent[] SubConsents { get; set; } = [];

    /// <inheritdoc />
    public string ServiceNameLink { get; set; } = "DigitalAssistant";
}
