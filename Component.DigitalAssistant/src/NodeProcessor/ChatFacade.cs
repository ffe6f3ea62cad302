using Component.DigitalAssistant.Facade.Payload;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// The dialog engine's way into the chat and the hearing aid.
/// </summary>
public class ChatFacade : IChatFacade
{
    private readonly IHearingSystemAdapter _hearingSystemAdapter;
    private readonly IChatContentHandler _chatContentHandler;

    public ChatFacade(IHearingSystemAdapter hearingSystemAdapter, IChatContentHandler chatContentHandler)
    {
        _hearingSystemAdapter = hearingSystemAdapter;
        _chatContentHandler = chatContentHandler;
    }

    public Func<ResponsePayload, string, string, List<string>, SolutionAction, string, Task> ProcessSolution { get; set; }

    public Func<ContextInformation, Task> ReadoutComplete { get; set; }

    /// <summary>
    /// The dialog node under which the hearing aid is talked about.
    /// </summary>
    public DigitalAssistantNode DigitalAssistantRootNode { get; private set; }

    public void SaveDigitalAssistantRootNode(DigitalAssistantNode node)
    {
        DigitalAssistantRootNode = node;
    }

    public async Task<ContextInformation> GetHiContext()
    {
        var hiSettingsContext = await _hearingSystemAdapter.GetHiSettingsContextAsync();
        if (hiSettingsContext is null)
        {
            return null;
        }

        var contextInformation = new ContextInformation { HiSettingsContext = hiSettingsContext };
        if (ReadoutComplete is not null)
        {
            await ReadoutComplete(contextInformation);
        }

        return contextInformation;
    }

    public Task ChangeStyle(string style)
    {
        return _chatContentHandler.ChangeStyle(style);
    }
}
