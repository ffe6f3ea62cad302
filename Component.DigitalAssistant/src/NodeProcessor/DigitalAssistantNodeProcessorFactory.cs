using Component.Consent.Abstraction;
using Component.Contracts;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Microsoft.Extensions.Logging;

namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// Makes node processors that write into the app's chat.
/// </summary>
public class DigitalAssistantNodeProcessorFactory : IDigitalAssistantNodeProcessorFactory
{
    private readonly IChatContentHandler _chatContentHandler;

    public DigitalAssistantNodeProcessorFactory(IChatContentHandler chatContentHandler)
    {
        _chatContentHandler = chatContentHandler;
    }

    public DigitalAssistantNodeProcessor CreateDigitalAssistantNodeProcessor(IChatFacade chatFacade, ILogger logger, DigitalAssistantNode node,
        NodeFactory nodeFactory, IMlBackendService mlBackendService, IFeatureTrackingService featureTrackingService,
        ITaskService taskService, ILoggerProvider loggerProvider)
    {
        return new DigitalAssistantNodeProcessor(chatFacade, _chatContentHandler, logger, node, nodeFactory, featureTrackingService, taskService, loggerProvider);
    }
}
