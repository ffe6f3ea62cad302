using Component.Consent.Abstraction;
using Component.Contracts;
using Component.Contracts.Logging;
using Component.DigitalAssistant.Facade.Payload;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.Configuration;
using Microsoft.Extensions.Logging;

namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// Runs the dialog from one node: says the node's message, applies its solution, and goes on by
/// itself while a node offers no answers to pick; stops at the first node with answers, which it
/// puts into the chat, or at the end of the dialog. A solution with no hearing aid to read goes on at the
/// node factory's hearing-aid-not-connected node. Each run is timed and tracked under the first node's name.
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
    private readonly NodeFactory _nodeFactory;
    private readonly IFeatureTrackingService _featureTrackingService;
    private readonly ITaskService _taskService;
    private readonly ILoggerProvider _loggerProvider;

    public DigitalAssistantNodeProcessor(IChatFacade chatFacade, IChatContentHandler chatContentHandler, ILogger logger, DigitalAssistantNode node,
        NodeFactory nodeFactory, IFeatureTrackingService featureTrackingService, ITaskService taskService, ILoggerProvider loggerProvider)
    {
        _chatFacade = chatFacade;
        _chatContentHandler = chatContentHandler;
        _logger = logger;
        _node = node;
        _nodeFactory = nodeFactory;
        _featureTrackingService = featureTrackingService;
        _taskService = taskService;
        _loggerProvider = loggerProvider;
    }

    public async Task Process(DigitalAssistantChatContext context)
    {
        using (new PerformanceLogger(_loggerProvider, $"ProcessNode-{_node.Name ?? "DialogStart"}", _featureTrackingService, _taskService))
        {
            await ProcessNodes(context);
        }
    }

    private async Task ProcessNodes(DigitalAssistantChatContext context)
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

            if (node.Solution is not null && !await ApplySolution(node, context))
            {
                node = _nodeFactory.NoBluetoothNode;
                continue;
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
    /// Reads the hearing aid first, so its settings before the assistant's first change are kept;
    /// false, with nothing applied, when no hearing aid can be read.
    /// </summary>
    private async Task<bool> ApplySolution(DigitalAssistantNode node, DigitalAssistantChatContext context)
    {
        if (await _chatFacade.GetHiContext() is null)
        {
            return false;
        }

        context.IsProgrammingInProgress = true;

        var solutionAction = node.State.TryGetValue(SolutionActionKey, out var action) && Enum.TryParse<SolutionAction>(action, out var parsed)
            ? parsed
            : SolutionAction.Apply;
        var processedTexts = node.State.TryGetValue(ProcessedTextKey, out var processedText) ? new List<string> { processedText } : null;
        await _chatFacade.ProcessSolution(new ResponsePayload { ActorSettings = node.Solution, BackendState = context.BackendState },
            node.State.GetValueOrDefault(ProcessingTitleKey), node.State.GetValueOrDefault(ProcessingTextKey), processedTexts,
            solutionAction, node.State.GetValueOrDefault(SecondaryTextKey));
        return true;
    }
}
