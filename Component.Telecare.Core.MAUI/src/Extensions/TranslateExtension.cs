using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Telecare.Core.MAUI.Extensions;

/// <summary>
/// The localized text of the key in Text; the key itself when there is none.
/// </summary>
[ContentProperty(nameof(Text))]
public class TranslateExtension : IMarkupExtension
{
    /// <summary>
    /// The localization key.
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// Looks the key up with the app's localization service.
    /// </summary>
    public object ProvideValue(IServiceProvider serviceProvider)
    {
        return Text is null
            ? string.Empty
            : Startup.ServiceProvider?.GetService<ILocalizationService>()?.GetLocalizedString(Text) ?? Text;
    }
}
