using Component.Consent.Abstraction.Models;

namespace Component.Consent.Configurations;

/// <summary>
/// The consent of the digital assistant: asked on the operational consent page before the
/// assistant is activated, its data-collection consent on the data-collection consent page.
/// </summary>
public class DigitalAssistantConsentConfiguration : AbstractConsentConfiguration
{
    /// <inheritdoc />
    public override string[] FeaturesSupported { get; set; } = ["DigitalAssistant"];

    /// <inheritdoc />
    public override bool IsOperationalConsentMandatory { get; set; } = true;

    /// <inheritdoc />
    public override UiInfo UiInfo { get; set; } = new(ViewPaths.OperationalConsentPage, ViewPaths.DataCollectionConsentPage);

    /// <inheritdoc />
    public override string ServiceNameLink { get; set; } = "DigitalAssistant";
}
