using Component.DigitalAssistant.Facade.Payload;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.Configuration;
using Microsoft.Extensions.Logging;

namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// Runs the dialog from one node: says the node's message, applies its solution, and goes on by
/// itself while a node offers no answers to pick; stops at the first node with answers, which it
/// puts into the chat, or at the end of the dialog.
/// </summary>
public class DigitalAssistantNodeProcessor
{
    /// <summary>
    /// Keys of a node's state.
    /// </summary>
    public const string StyleKey = "Style";
    public const string ProcessingTitleKey = "ProcessingTitle";
    public const string ProcessingTextKey = "ProcessingText";
    public const string ProcessedTextKey = "ProcessedText";
    public const string SecondaryTextKey = "SecondaryText";
    public const string SolutionActionKey = "SolutionAction";

    private readonly IChatFacade _chatFacade;
    private readonly IChatContentHandler _chatContentHandler;
    private readonly ILogger _logger;
    private readonly DigitalAssistantNode _node;

    public DigitalAssistantNodeProcessor(IChatFacade chatFacade, IChatContentHandler chatContentHandler, ILogger logger, DigitalAssistantNode node)
    {
        _chatFacade = chatFacade;
        _chatContentHandler = chatContentHandler;
        _logger = logger;
        _node = node;
    }

    public async Task Process(DigitalAssistantChatContext context)
    {
        if (context.CurrentNode is not null && context.CurrentNode.Children.Contains(_node))
        {
            context.PreviousAutoProcessedSingleSelectionNode = context.CurrentNode;
        }

        var node = _node;
        while (node is not null)
        {
            _logger.LogDebug("Processing node {Name}", node.Name);
            node.ProcessTime = DateTime.Now;
            context.PreviousNode = context.CurrentNode;
            context.CurrentNode = node;

            if (node.State.TryGetValue(StyleKey, out var style))
            {
                await _chatFacade.ChangeStyle(style);
            }

            await _chatContentHandler.RemoveWaitingMessage();
            if (!string.IsNullOrEmpty(node.Message))
            {
                await _chatContentHandler.AppendDigitalAssistantAvatarToChat();
                await _chatContentHandler.AppendRemoteMessage(new MessageDto { DisplayText = node.Message });
            }

            if (node.Solution is not null)
            {
                await ApplySolution(node, context);
            }

            if (node.Name == Constants.NodeNames.LeaveChatNode)
            {
                await context.LeaveChat();
                return;
            }

            var answers = node.Children.Where(child => !string.IsNullOrEmpty(child.SelectionText)).ToList();
            if (answers.Count > 0)
            {
                foreach (var answer in answers)
                {
                    await _chatContentHandler.AppendDialogEngineUserInputSuggestionsToChat(new SuggestionDto { DisplayText = answer.SelectionText });
                }

                ChatContext.IsQuestionNodeSet = true;
                return;
            }

            node = node.Children.FirstOrDefault();
        }

        context.MarkEndOfConversation?.Invoke();
    }

    /// <summary>
    /// Reads the hearing aid first, so its settings before the assistant's first change are kept.
    /// </summary>
    private async Task ApplySolution(DigitalAssistantNode node, DigitalAssistantChatContext context)
    {
        context.IsProgrammingInProgress = true;
        await _chatFacade.GetHiContext();

        var solutionAction = node.State.TryGetValue(SolutionActionKey, out var action) && Enum.TryParse<SolutionAction>(action, out var parsed)
            ? parsed
            : SolutionAction.Apply;
        var processedTexts = node.State.TryGetValue(ProcessedTextKey, out var processedText) ? new List<string> { processedText } : null;
        await _chatFacade.ProcessSolution(new ResponsePayload { ActorSettings = node.Solution, BackendState = context.BackendState },
            node.State.GetValueOrDefault(ProcessingTitleKey), node.State.GetValueOrDefault(ProcessingTextKey), processedTexts,
            solutionAction, node.State.GetValueOrDefault(SecondaryTextKey));
    }
}
