using System;
using System.Windows.Input;
using Component.Telecare.Chat.Enums;

namespace Component.Telecare.Chat.Models.ChatElement;

/// <summary>
/// A chat element offering four-band equalizer settings; its command applies them.
/// </summary>
public class FourBandEqualizerChatElement : TextChatElement
{
    public FourBandEqualizerChatElement(ChatElementSource source, SessionType sessionType, DateTime createDate, ChatElementType chatElementType, string message, string settingUuid, string updateMessage)
        : base(source, sessionType, createDate, chatElementType, message)
    {
        SettingUuid = settingUuid;
        UpdateMessage = updateMessage;
    }

    /// <summary>
    /// The settings to apply; the command's parameter.
    /// </summary>
    public string SettingUuid { get; }

    /// <summary>
    /// The title naming the program that is updated.
    /// </summary>
    public string UpdateMessage { get; }

    public ICommand InteractionCommand { get; set; }
}
