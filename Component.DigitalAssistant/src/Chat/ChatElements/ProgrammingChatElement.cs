using Component.DigitalAssistant.Chat.Enums;
using Component.DigitalAssistant.Facade.Payload;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// Shows a solution being written to the hearing aid and, once written, what was done.
/// </summary>
public class ProgrammingChatElement : ChatElementWithNotifyPropertyChange
{
    private bool _programmingInProgress;
    private string _message;
    private string _secondaryMessage;
    private double _fontOpacity = 1;

    public ProgrammingChatElement(ChatElementSource source) : base(source, ChatElementType.Programming)
    {
    }

    public bool ProgrammingInProgress
    {
        get => _programmingInProgress;
        set { _programmingInProgress = value; OnPropertyChanged(nameof(ProgrammingInProgress)); }
    }

    public string Title { get; set; }

    public string Message
    {
        get => _message;
        set { _message = value; OnPropertyChanged(nameof(Message)); }
    }

    public string SecondaryMessage
    {
        get => _secondaryMessage;
        set { _secondaryMessage = value; OnPropertyChanged(nameof(SecondaryMessage)); }
    }

    public SolutionAction SolutionAction { get; set; }

    public string ImageSource { get; set; }

    public double FontOpacity
    {
        get => _fontOpacity;
        set { _fontOpacity = value; OnPropertyChanged(nameof(FontOpacity)); }
    }
}
