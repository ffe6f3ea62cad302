using Component.Consent.Abstraction;
using Component.Contracts;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.Configuration;
using Microsoft.Extensions.Logging;

namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// Makes the nodes the app adds to the backend's dialog graph.
/// </summary>
public class NodeFactory
{
    private readonly StandardNodeTexts _standardNodeTexts;

    public NodeFactory(IChatFacade chatFacade, IChatContentHandler chatContentHandler, StandardNodeTexts standardNodeTexts,
        ILogger logger, INoSolutionHandler noSolutionHandler, IFeatureTrackingService featureTrackingService,
        ITaskService taskService, ILoggerProvider loggerProvider, IMlBackendService mlBackendService)
    {
        _standardNodeTexts = standardNodeTexts;
    }

    public DigitalAssistantNode NoInternetNode { get; } = new() { Name = Constants.NodeNames.NoInternetNode };

    public DigitalAssistantNode NoBluetoothNode { get; } = new() { Name = Constants.NodeNames.HiNotConnectedNode };

    public DigitalAssistantNode LowBatteryStatusNode { get; } = new() { Name = Constants.NodeNames.LowBatteryStatusNode };

    /// <summary>
    /// The node that tells the user the original settings are back.
    /// </summary>
    public DigitalAssistantNode CreateRevertSettingsNode()
    {
        return new DigitalAssistantNode
        {
            Name = Constants.NodeNames.RevertSettingsNode,
            Message = _standardNodeTexts?.RevertChanges
        };
    }
}
