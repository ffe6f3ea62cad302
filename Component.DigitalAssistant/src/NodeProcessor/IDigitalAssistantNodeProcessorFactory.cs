using Component.Consent.Abstraction;
using Component.Contracts;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Microsoft.Extensions.Logging;

namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// Makes the processor of a dialog node.
/// </summary>
public interface IDigitalAssistantNodeProcessorFactory
{
    DigitalAssistantNodeProcessor CreateDigitalAssistantNodeProcessor(IChatFacade chatFacade, ILogger logger, DigitalAssistantNode node,
        NodeFactory nodeFactory, IMlBackendService mlBackendService, IFeatureTrackingService featureTrackingService,
        ITaskService taskService, ILoggerProvider loggerProvider);
}
