/*
 * Runs a guided chat conversation: it builds a dialog graph of nodes, either fresh from the graph
 * service or from a serialized copy kept in configuration, and wraps nodes in processors that run
 * against one shared chat context. Welcome, suggestion selection and undo each run through
 * TryConversation, which opens a new chat session and loads the backend state before the step
 * runs. The step is bracketed by LockUiInteraction events. A conversation state machine decides
 * whether NavigatedTo welcomes the user or only scrolls the history.
 * WaitForInitializationCompletionAsync makes a second navigation wait for a running welcome.
 * Solutions from the dialog engine are applied by the payload processor. Backend state and
 * original fitting settings are persisted to configuration and cloud storage, and these records
 * drive the settings menu's revert option.
 */
using System.Collections.ObjectModel;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Logging;
using Component.Contracts.Models;
using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Chat.Enums;
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Facade.Payload;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.NodeProcessor;
using Component.DigitalAssistant.Services;
using Component.DigitalAssistant.Utility;
using Component.DigitalAssistant.Utils;
using Component.DigitalAssistant.Wrapper.Adapter;
using Component.DigitalAssistant.Wrapper.Model;
using Component.DigitalAssistant.Wrapper.PayloadProcessing;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using RENBEVIA.Foundation.TaskExtension;

namespace Component.DigitalAssistant.Facade;

/// <summary>
/// Holds one dialog root, one node factory and one processor at a time. Each welcome replaces
/// _dialogRoot and _nodeFactory, and each processor creation replaces _dialogRootProcessor, so
/// members that read these fields depend on GetDialogRoot having run first.
/// </summary>
public class DigitalAssistantFacade : IDigitalAssistantFacade
{
    /// <summary>
    /// Raised with true when a step begins and with false when it ends, around menu opening,
    /// welcome, scrolling, selection, undo and the animation helpers.
    /// </summary>
    public event Action<bool> LockUiInteraction;
    /// <summary>
    /// Raised only with true, in RestartConversation, just before NavigatedTo runs the welcome
    /// again.
    /// </summary>
    public event Action<bool> EnableLoader;

    /// <summary>
    /// Starts as a completed task so NavigatedTo does not block before the first welcome.
    /// UpdateInitializationCompletionStatus swaps in a pending task while WelcomeUser runs and
    /// completes it afterwards.
    /// </summary>
    public Task WaitForInitializationCompletionAsync { get; private set; } = Task.CompletedTask;

    /// <summary>
    /// Starts in its initial state, so the first NavigatedTo and ShouldNavigateToWelcomePage both
    /// see a conversation that has not started. It is reset by RestartConversation and
    /// ClearActiveSession.
    /// </summary>
    private readonly DigitalAssistantConversationStateMachine _conversationState = DigitalAssistantConversationStateMachine.FromInitialState();
    
    private readonly PayloadProcessor _payloadProcessor;
    private readonly IHearingSystemAdapter _hearingSystemAdapter;
    private readonly IChatContentHandler _chatContentHandler;
    private readonly ILogger _logger;
    private readonly ILoggerProvider _loggerProvider;
    private readonly DigitalAssistantChatContext _context;
    private readonly IDialogGraphService _dialogGraphService;
    private readonly ICloudPersistencyService _cloudPersistencyService;
    private readonly IChatFacade _dialogEngineChatFacade;
    /// <summary>
    /// An empty instance until GetDialogRoot loads texts from configuration and then overwrites
    /// them with the graph data's copy. OpenSettingsWithMenuIconsActionSheet passes whatever value
    /// it holds at that moment.
    /// </summary>
    private StandardNodeTexts _standardNodeText = new();
    private readonly INoSolutionHandler _noSolutionHandler;
    private readonly IFeatureTrackingService _featureTrackingService;
    private readonly IDigitalAssistantUsageTracker _digitalAssistantUsageTracker;
    /// <summary>
    /// Null until GetDialogRoot succeeds, and not cleared before later fetches. The fallback nodes,
    /// the Handling adaptation and the revert node all build on it.
    /// </summary>
    private DigitalAssistantNode _dialogRoot;
    /// <summary>
    /// Set only on the fresh-backend branch of GetDialogRoot. The cached-graph branch and the
    /// unavailable-device-data branch leave it unchanged.
    /// </summary>
    private DigitalAssistantNode _revertSettingNode;
    /// <summary>
    /// A new source is created for every welcome. Its task becomes
    /// WaitForInitializationCompletionAsync.
    /// </summary>
    private TaskCompletionSource<bool> _initializationTaskCompletionToken;
    private readonly ISyncInteractionService _syncInteractionService;
    private readonly INavigationService _navigationService;
    private readonly IConfigurationService _configurationService;
    private readonly IDigitalAssistantClientAdapter _digitalAssistantClientAdapter;
    private readonly IMenuItemCreator _menuItemCreator;
    private readonly IChatSessionService _chatSessionService;
    private readonly IChatViewHandler _chatViewHandler;
    private readonly ITaskService _taskService;
    private readonly IUiThreadService _uiThreadService;
    /// <summary>
    /// Overwritten by every CreateDigitalAssistantNodeProcessor call, including those for selection
    /// and undo nodes. After a selection it therefore no longer wraps the root.
    /// </summary>
    private DigitalAssistantNodeProcessor _dialogRootProcessor;
    private readonly IMlBackendService _mlBackendService;
    private readonly IApplicationVersionService _applicationVersionService;
    private readonly IDigitalAssistantNodeProcessorFactory _digitalAssistantNodeProcessorFactory;

    /// <summary>
    /// Image shown on a solution message unless the undo-no-further-solution text applies; this one
    /// is used for actions other than Undo.
    /// </summary>
    private const string SettingsChangedImageSource = "settings_changed.svg";
    private const string SettingsRevertedImageSource = "settings_reverted.svg";
    /// <summary>
    /// Node name searched among the first child's children in
    /// AdaptHandlingNodeForNoBluetoothAndLowBattery.
    /// </summary>
    private const string HandlingRootNode = "Handling";

    /// <summary>
    /// CanEnableUndoOption returns false whenever the current node's name is one of these.
    /// </summary>
    private readonly string[] _nodesWhichDoNotExhibitUndoIcons = new[]
    {
        Constants.NodeNames.SolutionNode,
        Constants.NodeNames.LeaveChatNode,
        Constants.NodeNames.SituationContextNode,
        Constants.NodeNames.NoInternetNode,
        Constants.NodeNames.HiNotConnectedNode,
        Constants.NodeNames.WhatElseNode,
        Constants.NodeNames.ShouldExecuteNoSolutionAction,
        Constants.NodeNames.HelpWithApp
    };

    /// <summary>
    /// Rebuilt on each successful GetDialogRoot branch. It supplies the NoInternet, NoBluetooth,
    /// LowBatteryStatus and revert-settings nodes, and it is passed to every processor.
    /// </summary>
    private NodeFactory _nodeFactory;

    /// <summary>
    /// Stores the dependencies, wires this facade's methods as callbacks into the content handler
    /// and the dialog engine facade, and subscribes to session resets. It also queues a write of
    /// HasConversationStarted as false without awaiting it.
    /// </summary>
    public DigitalAssistantFacade(PayloadProcessor payloadProcessor,
        IHearingSystemAdapter hearingSystemAdapter,
        IChatContentHandler chatContentHandler,
        ILoggerProvider loggerProvider,
        IDigitalAssistantUsageTracker usageTracker,
        IDialogGraphService dialogGraphService,
        ICloudPersistencyService cloudPersistencyService,
        IChatFacade dialogEngineChatFacade,
        INoSolutionHandler noSolutionHandler,
        IFeatureTrackingService featureTrackingService,
        DigitalAssistantChatContext chatContext,
        INavigationService navigationService,
        IConfigurationService configurationService,
        IDigitalAssistantClientAdapter digitalAssistantClientAdapter,
        ISyncInteractionService syncInteractionService,
        IMenuItemCreator menuItemCreator,
        IChatSessionService chatSessionService,
        IChatViewHandler chatViewHandler,
        ITaskService taskService,
        IUiThreadService uiThreadService,
        IDigitalAssistantNodeProcessorFactory digitalAssistantNodeProcessorFactory,
        IMlBackendService mlBackendService,
        IApplicationVersionService applicationVersionService
    )
    {
        _chatContentHandler = chatContentHandler;
        _dialogGraphService = dialogGraphService;
        _cloudPersistencyService = cloudPersistencyService;
        _hearingSystemAdapter = hearingSystemAdapter;
        _syncInteractionService = syncInteractionService;
        _navigationService = navigationService;
        _configurationService = configurationService;
        _digitalAssistantClientAdapter = digitalAssistantClientAdapter;
        _menuItemCreator = menuItemCreator;
        _chatSessionService = chatSessionService;
        _chatViewHandler = chatViewHandler;
        _taskService = taskService;
        _uiThreadService = uiThreadService;
        _loggerProvider = loggerProvider;
        _mlBackendService = mlBackendService;
        _applicationVersionService = applicationVersionService;
        // Creates the logger with the class name as its category.
        _logger = loggerProvider.CreateLogger(nameof(DigitalAssistantFacade));
        _payloadProcessor = payloadProcessor;
        _digitalAssistantUsageTracker = usageTracker;
        _context = chatContext;
        // Must follow the assignment of _context, because it writes the conversation delegates
        // into that context.
        InitializeChatContext();

        // The content handler calls back here when the user taps a suggestion or the undo icon.
        _chatContentHandler.ProcessUserSelection = ProcessUserSuggestionSelection;
        _chatContentHandler.RevertUserSelection = RevertLastSelection;
        _chatContentHandler.LastMessageWasFinal = true;

        _dialogEngineChatFacade = dialogEngineChatFacade;
        _noSolutionHandler = noSolutionHandler;
        _featureTrackingService = featureTrackingService;
        // The dialog engine calls ProcessSolution when a solution is reached. It calls
        // StoreOriginalHiSettingsIfNeeded with the ContextInformation once the readout completes.
        _dialogEngineChatFacade.ProcessSolution = ProcessSolution;
        _dialogEngineChatFacade.ReadoutComplete = StoreOriginalHiSettingsIfNeeded;
        // A session reset from the session service clears the history, state and context through
        // ClearActiveSession.
        chatSessionService.SessionResetInitiated += OnSessionResetInitiated;

        // Handed to the task service and not awaited, so the constructor can return before the
        // flag is written.
        _taskService.Run(async () => await _configurationService.SetConfiguration(ConfigurationKeys.HasConversationStarted, false));
        _digitalAssistantNodeProcessorFactory = digitalAssistantNodeProcessorFactory;
    }

    /// <summary>
    /// Declared async void to match the event handler signature. The raiser of
    /// SessionResetInitiated cannot await the clear, and it does not see exceptions thrown by it.
    /// </summary>
    private async void OnSessionResetInitiated(object sender, EventArgs e)
    {
        await ClearActiveSession();
    }

    /// <summary>
    /// Locks the UI, rebuilds the menu and opens it. The unlock is raised after a null menu or
    /// after the sheet has opened. Exceptions are logged and reported through the content handler's
    /// exception message.
    /// </summary>
    public async Task OpenSettingsActionSheet(bool isDebugMode)
    {
        try
        {
            LockUiInteraction?.Invoke(true);
            // The menu is rebuilt on every call, so its revert option reflects the stored settings
            // and changes at this moment.
            SettingsMenu = await GetSettingsMenuItem(isDebugMode);
            if (SettingsMenu == null)
            {
                _logger.LogError("SettingsMenu is null in OpenSettingsActionSheet");
                LockUiInteraction?.Invoke(false);
                return;
            }
            // When the menu reports itself locked, no sheet is opened and no unlock is raised
            // here.
            if (!SettingsMenu.IsSettingsMenuLocked())
            {
                await SettingsMenu.OpenSettingsActionSheet();
                LockUiInteraction?.Invoke(false);
            }
        }
        catch (Exception e)
        {
            _logger.LogError("Failed to open settings menu {0}", e);
            await _chatContentHandler.ProcessException();
        }
    }

    /// <summary>
    /// Same sequence as OpenSettingsActionSheet, but wrapped in a PerformanceLogger scope named
    /// SettingsMenuInvocation, and the standard node texts are passed to the sheet.
    /// </summary>
    public async Task OpenSettingsWithMenuIconsActionSheet(bool isDebugMode)
    {
        try
        {
            LockUiInteraction?.Invoke(true);
            using (new PerformanceLogger(_loggerProvider, "SettingsMenuInvocation", _featureTrackingService, _taskService))
            {
                SettingsMenu = await GetSettingsMenuItem(isDebugMode);
                if (SettingsMenu == null)
                {
                    _logger.LogError("SettingsMenu is null in OpenSettingsWithMenuIconsActionSheet");
                    LockUiInteraction?.Invoke(false);
                    return;
                }
                if (!SettingsMenu.IsSettingsMenuLocked())
                {
                    // Before any GetDialogRoot has run, this is still the empty default instance.
                    await SettingsMenu.OpenSettingsWithMenuIconsActionSheet(_standardNodeText);
                    LockUiInteraction?.Invoke(false);
                }
            }
        }
        catch (Exception e)
        {
            _logger.LogError("Failed to open settings menu {0}", e);
            await _chatContentHandler.ProcessException();
        }
    }

    /// <summary>
    /// Assigns a fresh chat session id on every navigation and waits for any welcome in progress.
    /// It then records a start event and either welcomes the user or scrolls to the end of the
    /// existing history.
    /// </summary>
    public async Task NavigatedTo()
    {
        // Generated before the wait, so the start event and later selection events carry this id.
        _context.ChatSessionId = Guid.NewGuid();

        // While a WelcomeUser is running, this awaits its pending task. Otherwise the task is
        // already completed and the await returns at once.
        await WaitForInitializationCompletionAsync;

        LockUiInteraction?.Invoke(false);
            
        var trackingEvent = new DataTrackingEvent("DigitalAssistantStarted");
        trackingEvent.Add(DataTrackingFieldNames.DigitalAssistantChatSessionId, _context.ChatSessionId.ToString());
        // Read once and used both for the tracking field and for the branch below, so the two
        // always agree.
        var hasConversationNotYetStarted = _conversationState.HasConversationNotYetStarted();
        trackingEvent.Add(DataTrackingFieldNames.HasNewChatStarted, hasConversationNotYetStarted);
        
        TrackDataCollectionEvent(trackingEvent);

        if (hasConversationNotYetStarted)
        {
            using (new PerformanceLogger(_loggerProvider, "StartNewChat", _featureTrackingService, _taskService))
            {
                await WelcomeUser();
            }
        }
        else
        {
            // An existing conversation is only scrolled, with input locked during the scroll.
            LockUiInteraction?.Invoke(true);
            await _chatContentHandler.ScrollToEndOfChatHistory();
            LockUiInteraction?.Invoke(false);
            
        }

        _logger.LogDebug("Navigated to DigitalAssistantFacade");
    }

    /// <summary>
    /// Exposes the content handler's collection directly; this class adds no copy or filter.
    /// </summary>
    public ReadOnlyObservableCollection<ChatElement> ChatElementsInHistory => _chatContentHandler.ChatElementsInHistory;

    /// <summary>
    /// Stores true only when both conditions hold. For example, an active assistant with Guid.Empty
    /// stores false.
    /// </summary>
    public async Task InitializeHiConnection(bool isDaActiveInHi,Guid digitalAssistantId)
    {
        var isHiReady = isDaActiveInHi && digitalAssistantId != Guid.Empty;
        await _configurationService.SetConfiguration(ConfigurationKeys.ConnectedHiReadyForDigitalAssistant, isHiReady);
    }

    public async Task<bool> IsReadyForDA()
    {
        return await _configurationService.GetConfiguration<bool>(ConfigurationKeys.ConnectedHiReadyForDigitalAssistant);
    }

    /// <summary>
    /// True only when the device is ready and onboarding has not been shown. For example, ready is
    /// true and shown is false gives true; shown is true gives false.
    /// </summary>
    public async Task<bool> ShouldShowOnboarding()
    {
        var onBoardingFeatureShown = await _configurationService.GetConfiguration<bool>(ConfigurationKeys.OnBoardingFeatureShown);
        return await IsReadyForDA() && !onBoardingFeatureShown;
    }

    /// <summary>
    /// Stores the argument as given, so passing false makes ShouldShowOnboarding return true again
    /// once the device is ready.
    /// </summary>
    public async Task OnboardingFinished(bool isOnboardingFinished)
    {
        await _configurationService.SetConfiguration(ConfigurationKeys.OnBoardingFeatureShown, isOnboardingFinished);
    }

    /// <summary>
    /// Publishes a pending initialization task, then inside TryConversation shows environment info
    /// and a waiting message. It fetches the graph, runs the root processor and marks the
    /// conversation started. The initialization task is completed afterwards in every case.
    /// </summary>
    private async Task WelcomeUser()
    {       
        _logger.LogInformation("Resetting Streaming Source To None at Dialog start");
        // Reset before the fetch, so a failed GetDialogRoot leaves the context at None.
        _context.StreamingSourceAtDialogStart = StreamingSource.None;

        _digitalAssistantClientAdapter.SetIsLoading(true);

        // Published before the first await, so a NavigatedTo arriving meanwhile waits for this
        // welcome to finish.
        UpdateInitializationCompletionStatus(true);

        await TryConversation(async () =>
        {
            await _chatContentHandler.AppendEnvironmentInfo();
            await _chatContentHandler.AppendWaitingMessage();

            await GetDialogRoot();

            // GetDialogRoot catches its own exceptions, so loading is switched off here even when
            // the fetch failed.
            _digitalAssistantClientAdapter.SetIsLoading(false);

            // When no processor has ever been created, this call throws. TryConversation then
            // shows the exception message, and the conversation is not marked started.
            await ProcessDigitalAssistantRoot(_nodeFactory);

            // Reached only when processing succeeded. After a failure the state stays unstarted,
            // so the next NavigatedTo welcomes again.
            _conversationState.ConversationJustStarted();

            await _configurationService.SetConfiguration(ConfigurationKeys.HasConversationStarted, true);

            LockUiInteraction?.Invoke(false);
        });

        // TryConversation catches every exception, so this completion always runs and releases any
        // waiting NavigatedTo.
        UpdateInitializationCompletionStatus(false);
    }

    /// <summary>
    /// Runs the revert-settings node once when the revert flag is set and the company is Unknown,
    /// then clears the flag. In every other case it runs the processor that GetDialogRoot left for
    /// the root.
    /// </summary>
    private async Task ProcessDigitalAssistantRoot(NodeFactory nodeFactory)
    {
        if (await _configurationService.GetConfiguration<bool>(ConfigurationKeys.IsRevertToHCPSettingProcessed)
            && _chatContentHandler.Company == Domain.Model.Company.Unknown)
        {
            await CreateDigitalAssistantNodeProcessor(_revertSettingNode).Process(_context);
            await _configurationService.SetConfiguration(ConfigurationKeys.IsRevertToHCPSettingProcessed, false);
            return;
        }

        await _dialogRootProcessor.Process(_context);
    }

    /// <summary>
    /// Loads the graph from one of three sources. When device data is unavailable, it fetches
    /// without caching. Otherwise it fetches, caches and builds the revert node. When the backend
    /// returns null, it deserializes the cached JSON. Every exception is logged and leaves the
    /// streaming source at None.
    /// </summary>
    private async Task GetDialogRoot()
    {
        try
        {
            var streamingSource = await _hearingSystemAdapter.GetStreamingSource();
            _logger.LogInformation($"Setting New Streaming Source at Dialog start : {streamingSource}");
            _context.StreamingSourceAtDialogStart = streamingSource;

            // Picks "Introduction" or "DialogStart" from recent usage; the same value later
            // decides where hiNode is looked up.
            var startingNode = await GetStartingNode();
            _standardNodeText = await _configurationService.GetConfiguration<StandardNodeTexts>(ConfigurationKeys.StandardNodeTexts);
            // Read before the request, so a cached copy is available if the backend returns null.
            var oldGraph = await GetOldGraphData();

            var digitalAssistantNodeRequestModel = await GetDigitalAssistantRequestInfo(streamingSource, startingNode);

            // This branch returns early. It skips caching, the revert node, saving hiNode,
            // appending the fallback nodes, the Handling adaptation and usage tracking.
            if (digitalAssistantNodeRequestModel.IsHiDataUnAvailable())
            {
                var dialogRootGraphData = await _dialogGraphService.GetDigitalAssistantRootNode(digitalAssistantNodeRequestModel);
                _standardNodeText = dialogRootGraphData.StandardNodeTexts;
                _nodeFactory = new NodeFactory(_dialogEngineChatFacade, _chatContentHandler, dialogRootGraphData.StandardNodeTexts, _logger, _noSolutionHandler, _featureTrackingService, _taskService, _loggerProvider, _mlBackendService);
                _dialogRoot = dialogRootGraphData.DialogRoot;
                _dialogRoot.IsRetryPoint = true;
                CreateDigitalAssistantNodeProcessor(_dialogRoot);
                return;
            }

            using (new PerformanceLogger(_loggerProvider, "DialogueGraph-GetDataFromBackend", _featureTrackingService, _taskService))
            {
                var dialogRootGraphData = await _dialogGraphService.GetDigitalAssistantRootNode(digitalAssistantNodeRequestModel);
                
                if (dialogRootGraphData != null)
                {
                    // The graph is written with object ids and references so nodes shared between
                    // parents are written once, and reference loops are skipped rather than
                    // failing the serialization.
                    var config = new JsonSerializerSettings
                    {
                        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    };

                    // Serialized before the NoInternet and NoBluetooth nodes are appended below,
                    // so the cached copy does not contain them.
                    var dialogRootGraph = JsonConvert.SerializeObject(dialogRootGraphData.DialogRoot, Formatting.Indented, config);
                    // Both writes are started without awaiting. GetOldGraphData reads the graph
                    // key back on a later fetch.
                    _configurationService.SetConfiguration(ConfigurationKeys.DialogEngineGraph, dialogRootGraph).AsFireAndForget();
                    _configurationService.SetConfiguration(ConfigurationKeys.StandardNodeTexts, dialogRootGraphData.StandardNodeTexts).AsFireAndForget();

                    _standardNodeText = dialogRootGraphData.StandardNodeTexts;
                    _nodeFactory = new NodeFactory(_dialogEngineChatFacade, _chatContentHandler, _standardNodeText, _logger, _noSolutionHandler, _featureTrackingService, _taskService, _loggerProvider, _mlBackendService);

                    _dialogRoot = dialogRootGraphData.DialogRoot;
                    _dialogRoot.IsRetryPoint = true;

                    CreateRevertSettingNode(_nodeFactory);

                    // For "DialogStart" this is the root's first child. Otherwise it is the first
                    // node three levels down along first children. An empty list on that path
                    // makes the indexer throw, and the outer catch handles it.
                    var hiNode = startingNode == "DialogStart"
                        ? _dialogRoot.Children.FirstOrDefault()
                        : _dialogRoot.Children[0].Children[0].Children.FirstOrDefault();

                    _dialogEngineChatFacade.SaveDigitalAssistantRootNode(hiNode);

                    CreateDigitalAssistantNodeProcessor(_dialogRoot);
                }
                else if (!string.IsNullOrEmpty(oldGraph))
                {
                    _nodeFactory = new NodeFactory(_dialogEngineChatFacade, _chatContentHandler, _standardNodeText, _logger, _noSolutionHandler, _featureTrackingService, _taskService, _loggerProvider, _mlBackendService);
                    _dialogRoot = JsonConvert.DeserializeObject<DigitalAssistantNode>(oldGraph);
                    _dialogRoot.IsRetryPoint = true;
                    CreateDigitalAssistantNodeProcessor(_dialogRoot);
                }
            }

            // _dialogRoot is not cleared at the start of this method, so on a repeat welcome it
            // can still hold the previous graph at this point.
            if (_dialogRoot == null)
            {
                _logger.LogDebug($"_dialogRoot == null (DialogGraphRequestModel: {digitalAssistantNodeRequestModel}");
            }

            // Fallback nodes are added as extra children of the root after caching, so they are
            // present only in memory.
            _dialogRoot?.Children.Add(_nodeFactory.NoInternetNode);
            _dialogRoot?.Children.Add(_nodeFactory.NoBluetoothNode);
            
            AdaptHandlingNodeForNoBluetoothAndLowBattery(_dialogRoot, _nodeFactory);
            _digitalAssistantUsageTracker.TrackUsage().AsFireAndForget();
        } 
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Message} - Failed to GetDialogRoot", ex.Message);
            _logger.LogInformation("Dialog start failed Setting Streaming source to None");
            _context.StreamingSourceAtDialogStart = StreamingSource.None;
        }
    }

    /// <summary>
    /// Finds the child named Handling under the root's first child and adds that same instance as a
    /// child of both the NoBluetooth and LowBatteryStatus nodes. A root with no children makes
    /// Children[0] throw, which GetDialogRoot's catch handles.
    /// </summary>
    private void AdaptHandlingNodeForNoBluetoothAndLowBattery(DigitalAssistantNode dialogRoot, NodeFactory nodeFactory)
    {
        if (dialogRoot == null)
        {
            return;
        }

        var handlingNode = dialogRoot.Children[0].Children.FirstOrDefault(x => x.Name == HandlingRootNode);
        if (handlingNode != null)
        {
            _nodeFactory.NoBluetoothNode.Children.Add(handlingNode);
            _nodeFactory.LowBatteryStatusNode.Children.Add(handlingNode);
        }
    }

    /// <summary>
    /// A failed read returns null, which GetDialogRoot treats as "no cached graph".
    /// </summary>
    private async Task<string> GetOldGraphData()
    {
        try
        {
            return await _configurationService.GetConfiguration<string>(ConfigurationKeys.DialogEngineGraph);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Message} - Failed to read old graph", ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Stores the new processor in _dialogRootProcessor and also returns it, so callers can run it
    /// directly.
    /// </summary>
    private DigitalAssistantNodeProcessor CreateDigitalAssistantNodeProcessor(DigitalAssistantNode digitalAssistantNode)
    {
        _dialogRootProcessor = _digitalAssistantNodeProcessorFactory.CreateDigitalAssistantNodeProcessor(_dialogEngineChatFacade, _logger, digitalAssistantNode, _nodeFactory, _mlBackendService, _featureTrackingService, _taskService, _loggerProvider);
        return _dialogRootProcessor;
    }

    /// <summary>
    /// Collects the language, app version, device type identifiers, stored ETag, firmware version,
    /// streaming source and starting node into one request model.
    /// </summary>
    private async Task<DigitalAssistantNodeRequestModel> GetDigitalAssistantRequestInfo(StreamingSource source, string startingNode)
    {
        var rightHiTypeUri = await _configurationService.GetConfiguration<string>(ConfigurationKeys.RightHiTypeUri);
        var leftHiTypeUri = await _configurationService.GetConfiguration<string>(ConfigurationKeys.LeftHiTypeUri);
        // Despite the name, this holds the awaited ETag string.
        var oldETagTask = await _configurationService.GetConfiguration<string>(ConfigurationKeys.DialogEngineETag);
        var hiFirmwareVersion = await _hearingSystemAdapter.GetFirmwareVersion();

        var digitalAssistantNodeRequestModel = new DigitalAssistantNodeRequestModel()
        {
            Language = _digitalAssistantClientAdapter.Language,
            AppVersion = _applicationVersionService.CurrentVersion.ToString(),
            LeftHiTypeUri = leftHiTypeUri,
            RightHiTypeUri = rightHiTypeUri,
            Etag = oldETagTask,
            HAFirmwareVersion = hiFirmwareVersion,
            StreamingSource = source,
            BeginingNode = startingNode
        };

        // Uses the same check that GetDialogRoot applies, so requests made without device data
        // never carry a stored ETag.
        if (digitalAssistantNodeRequestModel.IsHiDataUnAvailable())
        {
            digitalAssistantNodeRequestModel.Etag = string.Empty;
        }

        return digitalAssistantNodeRequestModel;
    }

    /// <summary>
    /// Gives the revert node a new list holding the root's current child instances. It is taken
    /// before the fallback nodes are appended.
    /// </summary>
    private void CreateRevertSettingNode(NodeFactory nodeFactory)
    {
        _revertSettingNode = nodeFactory.CreateRevertSettingsNode();
        _revertSettingNode.Children = new List<DigitalAssistantNode>();
        _revertSettingNode.Children.AddRange(_dialogRoot.Children);
    }

    /// <summary>
    /// Returns "Introduction" unless the assistant was used within the last 14 days. For example, a
    /// last use 20 days ago gives Introduction, and a use 3 days ago gives DialogStart.
    /// </summary>
    private async Task<string> GetStartingNode()
    {
        return !await _digitalAssistantUsageTracker.WasUsedWithin(TimeSpan.FromDays(14))
            ? "Introduction"
            : "DialogStart";
    }

    /// <summary>
    /// Installs the end-of-conversation, leave and restart delegates on the context. Every
    /// _context.Reset in this class is followed by a call here.
    /// </summary>
    private void InitializeChatContext()
    {
        _context.MarkEndOfConversation = () => { _conversationState.DeclareEndOfConversation(); };
        // Ending completely and then navigating back means a later navigation to this page starts
        // from the state the machine holds after EndConversationCompletely.
        _context.LeaveChat = async () =>
        {
            _conversationState.EndConversationCompletely();
            await _navigationService.GoBackAsync();
        };
            
        _context.RestartConversation = async () => await RestartConversation();
    }
        
    /// <summary>
    /// Clears history by default, and both callers in this class use the default. After resetting
    /// the state, flag and context, it raises the loader and lock, then runs NavigatedTo.
    /// </summary>
    private async Task RestartConversation(bool clearHistory = true)
    {
        if (clearHistory)
        {
            await _chatContentHandler.ClearActiveSession();
        }

        _conversationState.Reset();
        await _configurationService.SetConfiguration(ConfigurationKeys.HasConversationStarted, false);
        _context.Reset();
        
        InitializeChatContext();

        EnableLoader?.Invoke(true);
        LockUiInteraction?.Invoke(true);
        
        // The state was just reset, so NavigatedTo takes the welcome branch and fetches the graph
        // again.
        await NavigatedTo();
        _logger.LogDebug("Initialization is successful");
    }

    /// <summary>
    /// Adds a debug option first when debug mode is on. It always adds the revert option, enabled
    /// or disabled, with its helper text, and passes the animation pair and a restart callback to
    /// the menu creator.
    /// </summary>
    private async Task<SettingsMenu> GetSettingsMenuItem(bool isDebugMode = false)
    {
        var settingsMenuOptions = new List<SettingsMenuOption>();
        if (isDebugMode)
        {
            var debugOptions = CreateSettingsMenuOption(MenuOption.AddDebugEntries);
            settingsMenuOptions.Add(debugOptions);
        }

        var (isRevertOptionEnabled, helperText) = await ShouldAddRevertSettingsMenu();
        var revertOptions = CreateSettingsMenuOption(MenuOption.AddRevertEntry,
            helperText,
            isRevertOptionEnabled);
        settingsMenuOptions.Add(revertOptions);

        (Func<Task>, Func<Task>) menuItemActions = (StartAnimation, StopAnimation);
        return _menuItemCreator.CreateSettingsMenuItem(menuItemActions, settingsMenuOptions, () => RestartConversation());
    }

    /// <summary>
    /// Overload with null helper text and the option enabled.
    /// </summary>
    private static SettingsMenuOption CreateSettingsMenuOption(MenuOption option)
    {
        return CreateSettingsMenuOption(option, null);
    }

    private static SettingsMenuOption CreateSettingsMenuOption(MenuOption option, string helperText, bool enabled = true)
    {
        return new SettingsMenuOption
        {
            MenuOption = option,
            HelperText = helperText,
            IsOptionEnabled = enabled
        };
    }

    private async Task StartAnimation()
    {
        LockUiInteraction?.Invoke(true);
        await _chatContentHandler.AppendWaitingMessage();
    }

    private async Task StopAnimation()
    {
        await _chatContentHandler.RemoveWaitingMessage();
        LockUiInteraction?.Invoke(false);
    }

    /// <summary>
    /// Enabled only when stored original settings exist and changes were found. The helper text is
    /// passed through either way. For example, stored settings with no device context give (false,
    /// HANotConnected).
    /// </summary>
    private async Task<(bool isEnabled, string helperText)> ShouldAddRevertSettingsMenu()
    {
        var originalFittingSettings = await _configurationService.GetConfiguration<Dictionary<string, OriginalFittingSetting>>(ConfigurationKeys.originalFittingSettings);
        var revertSettingsMenu = await HaveThereBeenAnyDigitalAssistantChanges();
        return (originalFittingSettings != null && revertSettingsMenu.hasThereBeenAnyDaChanges, revertSettingsMenu.helperText);
    }

    /// <summary>
    /// No device context gives false with HANotConnected. Any exception gives false with
    /// Unavailable. Otherwise it returns the stored change flag OR earlier-version changes, with
    /// the revert helper text.
    /// </summary>
    private async Task<(bool hasThereBeenAnyDaChanges, string helperText)> HaveThereBeenAnyDigitalAssistantChanges()
    {
        try
        {
            var contextInformation = await _dialogEngineChatFacade.GetHiContext();
            if (contextInformation == null)
            {
                return (false, LocalizationKeys.HANotConnected);
            }

            var hasThereBeenAnyDaChanges = await _configurationService.GetConfiguration<bool>(ConfigurationKeys.HaveThereBeenAnyDaChanges);
            var anyChangesFromPreviousAppVersion = await CheckIfThereAreChangesFromPreviousAppVersion(contextInformation);
            return ((hasThereBeenAnyDaChanges || anyChangesFromPreviousAppVersion), LocalizationKeys.RevertChangesHelperText);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Message} - Cannot evaluate if have there been any DA changes", ex.Message);
            return (false, LocalizationKeys.Unavailable);
        }
    }

    private async Task<bool> CheckIfThereAreChangesFromPreviousAppVersion(ContextInformation contextInformation)
    {
        // A device flag that is anything other than true yields false without reading the stored
        // version.
        return (contextInformation.HiSettingsContext.DigitalAssistantStatus.DigitalAssistantSettingsChanged is true)
               && await AreChangesDoneInPreviousVersion();
    }

    /// <summary>
    /// When no version was stored, the comparison with the current non-null version is unequal and
    /// yields true. Matching versions yield false.
    /// </summary>
    private async Task<bool> AreChangesDoneInPreviousVersion()
    {
        var currentAppVersion = _applicationVersionService.CurrentVersion;
        var changesAppVersion = await _configurationService.GetConfiguration<Version>(ConfigurationKeys.AppVersionOfDaChanges);
        return currentAppVersion != changesAppVersion;
    }

    /// <summary>
    /// Every step runs through here. It opens a new chat session, puts the session id into
    /// ContextState and loads the backend state. It then runs the step. Failures anywhere,
    /// including the state lookup, are logged, and the waiting message is replaced by the exception
    /// message. It raises no unlock itself; callers do that.
    /// </summary>
    private async Task TryConversation(Func<Task> conversation)
    {
        try
        {
            LockUiInteraction?.Invoke(true);

            _chatSessionService.GenerateNewSession();
            _context.ContextState["Session"] = _chatSessionService.GetChatSessionId();
            var backendState = await _configurationService.GetConfiguration<BackendState>(ConfigurationKeys.ChatbotBackendState);
            // The configured state takes precedence. The cloud is asked only when configuration
            // returns null. The cast gives both operands the type object.
            _context.BackendState = (object)backendState ?? await RetrieveBackendStateFromCloud();

            await conversation();
        }
        catch (Exception exc)
        {
            try
            {
                _logger.LogError(exc.Message, exc);
                await _chatContentHandler.RemoveWaitingMessage();
                await _chatContentHandler.ProcessException();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Failed to display 'Try later' message");
            }
        }
    }

    /// <summary>
    /// Shows an in-progress programming message and applies the payload through the payload
    /// processor. It then stores the backend state in the cloud, clears the programming flag and,
    /// on the UI thread, turns the message into its finished, dimmed form.
    /// </summary>
    private async Task ProcessSolution(ResponsePayload responsePayload, string processingTitle,
        string processingText, List<string> processedTexts, SolutionAction solutionAction, string secondaryText)
    {
        var imageSource = string.Empty;
        var standardNodeTexts = await _configurationService.GetConfiguration<StandardNodeTexts>(ConfigurationKeys.StandardNodeTexts);
        var undoNoFurtherSolutionText = standardNodeTexts?.UndoSettingsNoFurtherSolution;
        // The image is left empty only when the first processed text equals the
        // undo-no-further-solution text. When both are null, for example with no stored texts and
        // no processed texts, they are equal and no image is shown.
        if (undoNoFurtherSolutionText != processedTexts?.FirstOrDefault())
        {
            imageSource = solutionAction == SolutionAction.Undo ? SettingsRevertedImageSource : SettingsChangedImageSource;
        }
        
        var processingMessage = new ProgrammingChatElement
        (
            ChatElementSource.Remote
        )
        {
            ProgrammingInProgress = true,
            Title = processingTitle,
            Message = processingText,
            SecondaryMessage = secondaryText,
            SolutionAction = solutionAction,
            ImageSource = imageSource
        };

        // Replaces the waiting message with the processing message in the chat.
        await _chatContentHandler.RemoveWaitingMessage();
        await _chatContentHandler.Append(processingMessage);

        _logger.LogDebug("starting payload processing");
        UpdateView();

        // An exception here propagates to the caller, and the backend state is not stored.
        await _payloadProcessor.ProcessResponsePayload(responsePayload);

        await StoreBackendStateInCloud(responsePayload.BackendState);

        // Cleared only after the payload and the cloud save finish. IsProgrammingInProgress
        // reports this flag.
        _context.IsProgrammingInProgress = false;

        await _uiThreadService.ExecuteOnUiThread
        (() =>
            {
                processingMessage.ProgrammingInProgress = false;
                processingMessage.Message = processedTexts?.FirstOrDefault();
                // The secondary text is the last processed text only when there are at least two.
                // For example, ["A","B","C"] gives Message "A" and SecondaryMessage "C", while
                // ["A"] gives a null secondary text.
                processingMessage.SecondaryMessage =
                    processedTexts?.Count > 1 ? processedTexts?.LastOrDefault() : null;
                processingMessage.FontOpacity = 0.6;
            }
        );
    }

    /// <summary>
    /// Skips invalid context. It merges the configured and cloud copies of the originals, then
    /// overrides the entry for this GUID. A legacy single setting with a matching fitting id wins.
    /// Otherwise a new entry is built from the actor settings when no assistant changes are
    /// recorded. Finally it stores the result.
    /// </summary>
    private async Task StoreOriginalHiSettingsIfNeeded(ContextInformation contextInformation)
    {
        if (IsContextInfoNotValid(contextInformation))
        {
            return;
        }

        var digitalAssistantGuid = contextInformation.HiSettingsContext.DigitalAssistantStatus.DigitalAssistantGUID;

        var legacyOriginalFittingSetting = await _configurationService.GetConfiguration<OriginalFittingSetting>(ConfigurationKeys.originalFittingSetting);

        var originalFittingSettings = await RetrieveOriginalFittingSettings(digitalAssistantGuid);

        // The legacy setting wins over both the cloud entry and a freshly created one for the same
        // GUID.
        if (legacyOriginalFittingSetting is not null && digitalAssistantGuid == legacyOriginalFittingSetting.FittingId )
        {
            _logger.LogDebug("legacyOriginalFittingSetting found - updating original hi settings of first fit" +
                             " with legacyOriginalFittingSetting having fitting id - [ " +legacyOriginalFittingSetting.FittingId+" ]"+
                             " DAID - [ " +digitalAssistantGuid+" ]");

            originalFittingSettings[digitalAssistantGuid] = legacyOriginalFittingSetting;
        }
        else if (await IsDigitalAssistantUsedForTheFirstTime(contextInformation))
        {
            _logger.LogDebug("DA-RevertSettings: Store Configuration. Flag is false");
            var originalFittingSetting = OriginalFittingSetting.CreateFromActorSettings(contextInformation.HiSettingsContext.ActorSettings, digitalAssistantGuid);

            _logger.LogDebug("DigitalAssistantUsedForTheFirstTime - updating original hi settings of first fit" +
                             " with CreateFromActorSettings having fitting id - [ " +originalFittingSetting.FittingId+" ]"+
                             " DaId - [ " +digitalAssistantGuid+" ]");

            originalFittingSettings[digitalAssistantGuid] = originalFittingSetting;
        }

        // Called even when neither branch above set an entry. If the map then lacks this GUID, the
        // lookup inside throws and the error is logged.
        await StoreOriginalFittingSettings(originalFittingSettings, digitalAssistantGuid);
    }

    /// <summary>
    /// Returns true when any link of the chain is null or the assistant GUID is null or empty.
    /// </summary>
    private bool IsContextInfoNotValid(ContextInformation contextInformation)
    {
        return contextInformation is null ||
               contextInformation.HiSettingsContext is null ||
               contextInformation.HiSettingsContext.DigitalAssistantStatus is null ||
               string.IsNullOrEmpty(contextInformation.HiSettingsContext.DigitalAssistantStatus.DigitalAssistantGUID) ||
               contextInformation.HiSettingsContext.ActorSettings is null;
    }

    /// <summary>
    /// Sends only this GUID's entry to the cloud but writes the whole map to configuration. The
    /// cloud write comes first, so if it throws, configuration is not updated either; the exception
    /// is logged and not rethrown.
    /// </summary>
    private async Task StoreOriginalFittingSettings(Dictionary<string, OriginalFittingSetting> originalFittingSettings, string digitalAssistantGuid)
    {
        try
        {
            var originalFittingSettingFromOriginalFittingMap = originalFittingSettings[digitalAssistantGuid];
            _logger.LogDebug("storing in cloud and configuration  - original hi settings of FirstFit " +
                             "having fitting id - [ " +originalFittingSettingFromOriginalFittingMap.FittingId +" ]"+
                             " DaId - [ " +digitalAssistantGuid+" ]");

            await _cloudPersistencyService.StoreOriginalFittingSetting(digitalAssistantGuid, originalFittingSettingFromOriginalFittingMap);
            await _configurationService.SetConfiguration(ConfigurationKeys.originalFittingSettings, originalFittingSettings);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Message} - Cannot store original fitting settings", exception.Message);
        }
    }

    /// <summary>
    /// Starts from the configured map, or an empty one, and replaces this GUID's entry with the
    /// cloud copy when the cloud has one.
    /// </summary>
    private async Task<Dictionary<string, OriginalFittingSetting>> RetrieveOriginalFittingSettings(string digitalAssistantGuid)
    {
        var originalFittingSettings = await _configurationService.GetConfiguration<Dictionary<string, OriginalFittingSetting>>(ConfigurationKeys.originalFittingSettings)
                               ?? new Dictionary<string, OriginalFittingSetting>();

        var originalFittingSetting = await _cloudPersistencyService.GetOriginalFittingSetting(digitalAssistantGuid);
        if (originalFittingSetting is null)
        {
            return originalFittingSettings;
        }

        _logger.LogDebug("Retrieving original hi settings of first fit " +
                         " from cloud having fitting id - [ " +originalFittingSetting.FittingId +" ]"+
                         " DaId - [ " +digitalAssistantGuid+" ]");

        originalFittingSettings[digitalAssistantGuid] = originalFittingSetting;
        return originalFittingSettings;
    }

    /// <summary>
    /// Skips the save only for a null GUID. An empty or all-zero GUID string is only logged by
    /// GetDigitalAssistantGuid, so it still passes this check.
    /// </summary>
    private async Task StoreBackendStateInCloud(object backendState)
    {
        var digitalAssistantGuid = await GetDigitalAssistantGuid();
        if (digitalAssistantGuid is not null)
        {
            await _cloudPersistencyService.StoreChatbotBackendState(digitalAssistantGuid, backendState);
        }
    }

    /// <summary>
    /// Returns null when the adapter gives no GUID. TryConversation then stores null as the
    /// context's backend state.
    /// </summary>
    private async Task<object> RetrieveBackendStateFromCloud()
    {
        var digitalAssistantGuid = await GetDigitalAssistantGuid();

        if (digitalAssistantGuid is not null)
        {
            _logger.LogDebug("getting chatbot backend state from cloud persistency");
            return await _cloudPersistencyService.GetChatbotBackendState(digitalAssistantGuid);
        }

        return null;
    }

    /// <summary>
    /// Returns the adapter value unchanged; an empty or all-zero value is only logged.
    /// </summary>
    private async Task<string> GetDigitalAssistantGuid()
    {
        var digitalAssistantGuid = await _hearingSystemAdapter.GetDigitalAssistantGuidAsync();
        if (string.IsNullOrEmpty(digitalAssistantGuid) || digitalAssistantGuid == Guid.Empty.ToString())
        {
            _logger.LogDebug("DigitalAssistantGuid is empty");
        }
        return digitalAssistantGuid;
    }
        
    /// <summary>
    /// True when no assistant changes are recorded and the device context carries actor settings.
    /// </summary>
    private async Task<bool> IsDigitalAssistantUsedForTheFirstTime(ContextInformation contextInformation)
    {
        return !await _configurationService.GetConfiguration<bool>(ConfigurationKeys.HaveThereBeenAnyDaChanges)
               && contextInformation.HiSettingsContext?.ActorSettings != null;
    }

    /// <summary>
    /// Uses the context's PreviousAutoProcessedSingleSelectionNode as the node to return to and
    /// does nothing when it is null. It drops the streaming key if needed, clears the chat back to
    /// that node and runs the node's processor. It then records an undo event for the node that was
    /// current when the icon was tapped.
    /// </summary>
    public async Task RevertLastSelection()
    {
        using (new PerformanceLogger(_loggerProvider, "RevertLastSelection", _featureTrackingService, _taskService))
        {
            var nextNode = _context.PreviousAutoProcessedSingleSelectionNode;
            if (nextNode == null)
            {
                return;
            }

            HandleUndoForAudioStreaming(nextNode);
            LockUiInteraction?.Invoke(true);
            await _chatContentHandler.ClearChatElementsUponRevertAction(nextNode);
            await _chatContentHandler.AppendWaitingMessage();

            // Returning to the WhatElse node switches the dialog engine back to mainStyle before
            // processing.
            if (!string.IsNullOrWhiteSpace(nextNode.Name) && nextNode.Name.Equals("WhatElse"))
            {
                await _dialogEngineChatFacade.ChangeStyle("mainStyle");
            }

            await TryConversation(async () =>
            {
                ChatContext.IsQuestionNodeSet = false;
                // Read before Process runs, so the tracking event uses the value present at the
                // tap even if processing changes the context.
                var nodeOntoWhichUndoIconIsClicked = _context.PreviousNode;
                await CreateDigitalAssistantNodeProcessor(nextNode)
                    .Process(_context);
                InvokeDataCollectionForUserInteraction(nodeOntoWhichUndoIconIsClicked, true);
            });

            LockUiInteraction?.Invoke(false);
        }
    }

    /// <summary>
    /// Removes the StreamingSource entry from ContextState when any child of the target node is an
    /// audio streaming node and the entry exists.
    /// </summary>
    private void HandleUndoForAudioStreaming(DigitalAssistantNode nextNode)
    {
        if (nextNode.Children.Any(x => x.AudioStreamingNode)
            && _context.ContextState.ContainsKey("StreamingSource"))
        {
            _context.ContextState.Remove("StreamingSource");
        }
    }

    /// <summary>
    /// Writes the flag first, then clears the chat, resets the state machine and the context,
    /// resets the streaming source and reinstalls the context delegates.
    /// </summary>
    private async Task ClearActiveSession()
    {
        await _configurationService.SetConfiguration(ConfigurationKeys.HasConversationStarted, false);
        await _chatContentHandler.ClearActiveSession();
        _conversationState.Reset();
        _context.Reset();
        _context.StreamingSourceAtDialogStart = StreamingSource.None;
        InitializeChatContext();
    }

    /// <summary>
    /// True publishes a new pending task; false completes the current one. TrySetResult tolerates a
    /// second completion, but false before any true would find a null source. WelcomeUser calls
    /// them in the right order.
    /// </summary>
    private void UpdateInitializationCompletionStatus(bool inProgress)
    {
        if (inProgress)
        {
            _initializationTaskCompletionToken = new TaskCompletionSource<bool>();
            WaitForInitializationCompletionAsync = _initializationTaskCompletionToken.Task;
        }
        else
        {
            _initializationTaskCompletionToken.TrySetResult(true);
        }
    }
        
    private void UpdateView()
    {
        _chatViewHandler.NotifyUpdateView();
    }

    /// <summary>
    /// Holds the menu from the last open call and is replaced each time.
    /// </summary>
    protected SettingsMenu SettingsMenu;

    /// <summary>
    /// Only ever sets CanRevert to true; an element that is not eligible keeps its existing value.
    /// </summary>
    private void HandleUndoOptionForSelectedText(RevertibleChatElement element)
    {
        if (CanEnableUndoOption())
        {
            element.CanRevert = true;
        }
    }

    /// <summary>
    /// Allows undo only when the current, previous and auto-processed nodes exist and none of the
    /// name or style exclusions apply. For example, a current node named as the solution node
    /// returns false at the second check.
    /// </summary>
    private bool CanEnableUndoOption()
    {
        if (_context.CurrentNode is null
            || _context.PreviousNode is null
            || _context.PreviousAutoProcessedSingleSelectionNode is null)
        {
            return false;
        }

        if (_context.CurrentNode.Name is not null && _nodesWhichDoNotExhibitUndoIcons.Contains(_context.CurrentNode.Name))
        {
            return false;
        }

        if (_context.PreviousNode.Name is not null && _context.PreviousNode.Name.Equals(Constants.NodeNames.SolutionNode))
        {
            return false;
        }

        if (_context.PreviousAutoProcessedSingleSelectionNode.Name is not null
            && (_context.PreviousAutoProcessedSingleSelectionNode.Name.Equals(Constants.NodeNames.SolutionNode)
                || _context.PreviousAutoProcessedSingleSelectionNode.Name.Contains(Constants.NodeNames.CallMLBackendNode)
                || _context.PreviousAutoProcessedSingleSelectionNode.Name.Equals(Constants.NodeNames.RetryNode)))
        {
            return false;
        }

        // Looks at the state values, not the keys, for the exception style marker.
        if (_context.CurrentNode.State.ContainsValue("exceptionStyle"))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// On the help landing node, a choice whose child has a navigation parameter opens the help
    /// page and stops there. Otherwise the child whose selection text matches is processed, and the
    /// undo option is evaluated for the user's selected element.
    /// </summary>
    private async Task ProcessUserSuggestionSelection(string selectedSuggestion)
    {
        if (_context.CurrentNode.Name == Constants.NodeNames.HelpWithAppLandingNode
            && _context.CurrentNode.Children?.FirstOrDefault(x => x.SelectionText == selectedSuggestion)?.NavigationParam is not null 
            )
        {
            var navigationParameters = new NavigationParameters
            {
                { "source", "help" }
            };
            
            // This branch returns without locking the UI or running a conversation step.
            await _navigationService.NavigateAsync(DigitalAssistantNavigationPaths.DA_HELP_WIH_UI_PAGE, navigationParameters);
            return;
        }
        else
        {
            LockUiInteraction?.Invoke(true);
        
            await TryConversation(async () =>
            {
                // A selection text that matches no child runs nothing, but the undo check below
                // still runs.
                var nextNode = _context.CurrentNode.Children.FirstOrDefault(c => c.SelectionText == selectedSuggestion);

                if (nextNode != null)
                {
                    await _chatContentHandler.AppendWaitingMessage();
                    ChatContext.IsQuestionNodeSet = false;
                    await CreateDigitalAssistantNodeProcessor(nextNode).Process(_context);
                    InvokeDataCollectionForUserInteraction(nextNode);
                }
            });

            // Evaluated after processing, so the eligibility check sees the context that the new
            // node left behind.
            if (_chatContentHandler.UserSelectedChatElement != null)
            {
                HandleUndoOptionForSelectedText(_chatContentHandler.UserSelectedChatElement);
            }

            LockUiInteraction?.Invoke(false);
        }
        
    }

    /// <summary>
    /// Builds either a selection event or an undo event. A node without a name is recorded as
    /// "DialogStart". Both events carry the current chat session id.
    /// </summary>
    private void InvokeDataCollectionForUserInteraction(DigitalAssistantNode node, bool isUndoLastSelection = false)
    {
        var trackingEvent = new DataTrackingEvent("DigitalAssistantUserSelection");
        if (isUndoLastSelection)
        {
            // Replaces the selection event created above, so an undo records only the undo event.
            trackingEvent = new DataTrackingEvent("DigitalAssistantUndoFromLastSelection");
            trackingEvent.Add(DataTrackingFieldNames.DigitalAssistantUserSelection, "UndoLastSelection");
            trackingEvent.Add(DataTrackingFieldNames.DigitalAssistantUndoFromLastSelection, node.Name ?? "DialogStart");
        }
        else
        {
            trackingEvent.Add(DataTrackingFieldNames.DigitalAssistantUserSelection, node.Name ?? "DialogStart");
        }

        trackingEvent.Add(DataTrackingFieldNames.DigitalAssistantChatSessionId, _context.ChatSessionId.ToString());
        
        TrackDataCollectionEvent(trackingEvent);
    }

    /// <summary>
    /// True until the state machine records a started conversation, which WelcomeUser does after
    /// processing the root.
    /// </summary>
    public bool ShouldNavigateToWelcomePage()
    {
        return _conversationState.HasConversationNotYetStarted();
    }
        
    /// <summary>
    /// Only queues a DeletePatientData interaction for the sync service and awaits the enqueue.
    /// </summary>
    public async Task DeleteDataOnConsentRevoke()
    {
        await _syncInteractionService.AddInteraction(PendingChangesType.DeletePatientData);
    }

    public bool IsProgrammingInProgress()
    {
        return _context.IsProgrammingInProgress;
    }

    /// <summary>
    /// Sends the event to application analytics without awaiting, so tracking failures do not reach
    /// the caller.
    /// </summary>
    private void TrackDataCollectionEvent(DataTrackingEvent dataTrackingEvent)
    {
        _featureTrackingService.TrackEvent(DataTrackingContext.ApplicationAnalytics, dataTrackingEvent).AsFireAndForget();
    }
}
