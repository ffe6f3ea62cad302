using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Telecare.Lessons.MAUI.Extensions;

/// <summary>
/// The localized text of the key in Text; the key itself when there is none.
/// </summary>
[ContentProperty(nameof(Text))]
public class TranslateExtension : IMarkupExtension
{
    public string Text { get; set; }

    public object ProvideValue(IServiceProvider serviceProvider)
    {
        return Text is null
            ? string.Empty
            : Startup.ServiceProvider?.GetService<ILocalizationService>()?.GetLocalizedString(Text) ?? Text;
    }
}
