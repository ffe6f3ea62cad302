namespace Component.Telecare.Chat.Maui;

/// <summary>
/// The chat pages' name for the Telecare translation: the localized text of the key in Text.
/// </summary>
[ContentProperty(nameof(Text))]
public class TranslateExtension : Core.MAUI.Extensions.TranslateExtension
{
}
