/*
 * Base for chat elements that can be reverted. Every assignment to CanRevert raises a
 * property-changed notification, even when the value doesn't change.
 */
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat
{
    public abstract class RevertibleChatElement : ChatElementWithNotifyPropertyChange
    {
        public RevertibleChatElement(ChatElementSource source) : base(source) { }

        bool _canRevert = false;
        public bool CanRevert
        {
            get => _canRevert;
            set
            {
                _canRevert = value;
                OnPropertyChanged(nameof(CanRevert));
            }
        }
    }
}
