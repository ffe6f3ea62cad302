/*
 * A XAML markup extension that turns its Text key into a localized string, using a localization
 * service resolved from Startup.ServiceProvider when the extension is constructed. A null Text
 * yields an empty string.
 */
using System.Resources;

using Component.Contracts;

using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.MarkupExtensions;

[ContentProperty(nameof(Text))]
public class TranslateExtension : IMarkupExtension
{
    private readonly ILocalizationService _localizationService;

    public TranslateExtension()
    {
        _localizationService = Startup.ServiceProvider.GetService<ILocalizationService>();
    }

    public string Text { get; set; }

    public object ProvideValue(IServiceProvider serviceProvider)
    {
        if (Text is null)
        {
            return string.Empty;
        }

        string? result;
        // Only these four exception types fall back to showing the key itself; any other exception
        // propagates to the XAML loader.
        try
        {
            result = _localizationService.GetLocalizedString(Text);
        }
        catch (MemberAccessException)
        {
            result = Text;
        }
        catch (InvalidOperationException)
        {
            result = Text;
        }
        catch (ArgumentNullException)
        {
            result = Text;
        }
        catch (MissingManifestResourceException)
        {
            result = Text;
        }

        // A null lookup result also falls back to the key, so a missing translation still shows
        // readable text rather than an empty string.
        return result ?? Text;
    }
}
