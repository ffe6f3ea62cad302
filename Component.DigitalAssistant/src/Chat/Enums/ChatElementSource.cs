namespace Component.DigitalAssistant.Chat.Enums;

/// <summary>
///     Defines sources of <see cref="ChatElementModel" />.
/// </summary>
public enum ChatElementSource
{
    /// <summary>
    ///     Default value, cannot be used.
    /// </summary>
    None = 0,

    /// <summary>
    ///     Defines that all chat elements which came from user using some local source as microphone.
    /// </summary>
    Local = 1,

    /// <summary>
    ///     Defines that all chat elements which came from user using some remote source as to speech (from text).
    ///     Basically Suggestion and Text type of chat elements will usually have this type.
    /// </summary>
    Remote = 2,
}
