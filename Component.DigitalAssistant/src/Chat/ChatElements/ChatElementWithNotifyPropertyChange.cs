using System.ComponentModel;
using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// Chat element whose view follows later changes of its values.
/// </summary>
public abstract class ChatElementWithNotifyPropertyChange : ChatElement, INotifyPropertyChanged
{
    protected ChatElementWithNotifyPropertyChange(ChatElementSource source, ChatElementType type = ChatElementType.Text) : base(source, type)
    {
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
