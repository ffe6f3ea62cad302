/*
 * Turns stored chat records into typed chat elements, choosing the element class by message type.
 * Text and out-of-office messages both become plain text elements, digital assistant messages get
 * a fixed image name, and remote tuning messages become equalizer elements. An equalizer element
 * carries the settings id and a program update title. Unknown types, and remote tuning messages
 * whose program slot is out of range, produce null.
 */
using Component.Contracts;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.Services.Interfaces;

namespace Component.Telecare.Chat.Services
{
    public class ChatElementFactory : IChatElementFactory
    {
        private readonly IProgramUtilities _programUtilities;
        private readonly ILocalizationService _localizationService;

        public ChatElementFactory(IProgramUtilities programUtilities, ILocalizationService localizationService)
        {
            _programUtilities = programUtilities;
            _localizationService = localizationService;
        }

        /// <summary>
        /// Explicit interface implementation, so this is reachable only through an
        /// IChatElementFactory reference.
        /// </summary>
        ChatElement IChatElementFactory.CreateTypedChatElement(ChatInformation chatItem) => chatItem.MessageType switch
        {
            ChatElementType.Text => CreateTextChatItem(chatItem),
            ChatElementType.OutOfOffice => CreateTextChatItem(chatItem),
            ChatElementType.DigitalAssistant => CreateDigitalAssistantChatItem(chatItem),
            ChatElementType.RemoteTuning => CreateRemoteTuningChatItem(chatItem),
            _ => null
        };

        private FourBandEqualizerChatElement CreateRemoteTuningChatItem(ChatInformation chatItem)
        {
            // The slot must be below the program count. For example, with 4 programs, slots 0 to 3
            // are accepted and slot 4 returns null.
            if (_programUtilities.GetNumberOfPrograms() <= chatItem.Payload.ProgramSlot)
            {
                return null;
            }
            var updateMessage = _localizationService.GetLocalizedString(LocalizationKeys.AudiologistProgramUpdateTitle) + " " + _programUtilities.GetProgramName(chatItem.Payload.ProgramSlot); ;
            // The creation date is converted to local time here, as in the other two builders.
            return new FourBandEqualizerChatElement(chatItem.MessageOrigin.ToChatElementSource(), SessionType.TeleCare, chatItem.CreateDate.ToLocalTime(), chatItem.MessageType, chatItem.Message, chatItem.Payload.Setting_uuid,updateMessage);
        }

        private static TextWithImageChatElement CreateDigitalAssistantChatItem(ChatInformation chatItem) =>
            new(chatItem.MessageOrigin.ToChatElementSource(), SessionType.TeleCare, chatItem.CreateDate.ToLocalTime(),
                chatItem.MessageType, chatItem.Message, "digitalassistant_consent_icon");

        private static TextChatElement CreateTextChatItem(ChatInformation chatItem) =>
            new(chatItem.MessageOrigin.ToChatElementSource(), SessionType.TeleCare, chatItem.CreateDate.ToLocalTime(),
                chatItem.MessageType, chatItem.Message);
    }
}
