using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Consent.Maui.Extension;

/// <summary>
/// The localized string of the resource key <see cref="Text"/>.
/// </summary>
[ContentProperty(nameof(Text))]
public class TranslateExtension : IMarkupExtension<string>
{
    /// <summary>
    /// The resource key.
    /// </summary>
    public string Text { get; set; }

    /// <inheritdoc />
    public string ProvideValue(IServiceProvider serviceProvider)
    {
        return Startup.ServiceProvider.GetRequiredService<ILocalizationService>().GetLocalizedString(Text);
    }

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
