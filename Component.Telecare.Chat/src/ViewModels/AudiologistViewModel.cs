/*
 * Drives an audiologist chat screen. When navigation starts it begins loading the care
 * professional's details and a page of chat messages, and when navigation completes it waits for
 * both before refreshing the view and, if asked, sending a forwarded message. Each fetch gets one
 * page of MessageLimit messages at index _pageCounter, turns them into chat elements for the
 * shared history, marks unread portal messages as read and clears notifications. Configuration,
 * lifecycle and equalizer handlers are attached on arrival and detached on leaving. A
 * configuration flag triggers a reload from page zero. Sent messages are posted first and stored
 * locally and shown only when the post returns OK.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Core.Navigation;
using Component.Http.Services.HttpManager;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.Services;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Core.Abstractions;
using Component.Contracts.Models;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Behaviour;
using Component.Telecare.Core.Abstractions.Models;
using Newtonsoft.Json;

namespace Component.Telecare.Chat.ViewModels;

public partial class AudiologistViewModel : ObservableObject, INavigable
{
    /// <summary>
    /// Page size passed with _pageCounter to the chat repository, so each fetch asks for at most 20
    /// messages.
    /// </summary>
    private const int MessageLimit = 20;
    /// <summary>
    /// Holds only the most recently fetched page; ShowChatMessages and MarkChatMessagesAsRead both
    /// read it, so they must run after the fetch that fills it.
    /// </summary>
    private IList<ChatInformation> _chatMessages;
    /// <summary>
    /// Assigned only when the repository returns details, so it stays null after a failed load and
    /// is passed on as null.
    /// </summary>
    private HcpInformation _hcpInformation;
    /// <summary>
    /// Guards InitializeChatMessages against overlapping loads; a second call during a load returns
    /// at once rather than waiting.
    /// </summary>
    private bool _isChatLoading;
    /// <summary>
    /// Page index for the next fetch: Refresh increments it, while a configuration-triggered reload
    /// and leaving the page reset it to zero. After two refreshes, for example, the repository is
    /// asked for page 2 with limit 20.
    /// </summary>
    private int _pageCounter;
    /// <summary>
    /// Set in OnNavigatingTo and awaited in OnNavigatedTo, so OnNavigatingTo must run first,
    /// because awaiting a null task throws.
    /// </summary>
    private Task _chatMessagesInit;
    private Task _hcpInformationInit;

    [ObservableProperty] private AudiologistImageAndNameViewModel _audiologistImageAndNameViewModel;
    [ObservableProperty] private string _fourBandEqChatHeaderText;
    [ObservableProperty] private string _inputMessage;
    [ObservableProperty] private bool _isRefreshing;

    /// <summary>
    /// Shared mapping used whenever the connectivity check fails while loading details, refreshing
    /// or sending.
    /// </summary>
    private readonly ErrorMessageMapping _noInternetConnectionErrorMessageMapping = new ErrorMessageMapping(
        LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionTitle,
        LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionMessage);

    private readonly IActivityLoaderService _activityLoaderService;
    private readonly IApplicationLifecycle _applicationLifecycle;
    private readonly IAudiologistRepository _audiologistRepository;
    private readonly IChatElementFactory _chatElementFactory;
    private readonly IChatHistory _chatHistory;
    private readonly IChatLocalDataManager _chatLocalDataManager;
    private readonly IChatRepository _chatRepository;
    private readonly IConfigurationService _configurationService;
    private readonly IInternetConnectivityWatchdog _connectivityWatchDog;
    private readonly IDialogService _dialogService;
    private readonly ILocalizationService _localizationService;
    private readonly INavigationService _navigationService;
    private readonly IPlatformNotificationManager _platformNotificationManager;
    private readonly IUiThreadService _uiThreadService;
    private readonly IApplyFourBandEqualizerSettingsService _applyFourBandEqualizerSettingsService;

    public AudiologistViewModel(IChatHistory chatHistory,
        IUiThreadService uiThreadService,
        IAudiologistRepository audiologistRepository,
        IInternetConnectivityWatchdog connectivityWatchDog,
        IChatRepository chatRepository,
        IChatLocalDataManager chatLocalDataManager,
        INavigationService navigationService,
        IPlatformNotificationManager platformNotificationManager,
        ILocalizationService localizationService,
        IActivityLoaderService activityLoaderService,
        IConfigurationService configurationService,
        IDialogService dialogService,
        IApplicationLifecycle applicationLifecycle,
        IChatElementFactory chatElementFactory,
        IApplyFourBandEqualizerSettingsService applyFourBandEqualizerSettingsService,
        AudiologistImageAndNameViewModel audiologistImageAndNameViewModel)
    {
        _chatHistory = chatHistory;
        _uiThreadService = uiThreadService;
        _audiologistRepository = audiologistRepository;
        _connectivityWatchDog = connectivityWatchDog;
        _chatRepository = chatRepository;
        _chatLocalDataManager = chatLocalDataManager;
        _navigationService = navigationService;
        _platformNotificationManager = platformNotificationManager;
        _localizationService = localizationService;
        _activityLoaderService = activityLoaderService;
        _configurationService = configurationService;
        _dialogService = dialogService;
        _applicationLifecycle = applicationLifecycle;
        _chatElementFactory = chatElementFactory;
        _audiologistImageAndNameViewModel = audiologistImageAndNameViewModel;
        _applyFourBandEqualizerSettingsService = applyFourBandEqualizerSettingsService;
    }

    /// <summary>
    /// Exposes the chat history's collection itself, so the view sees whatever ShowChatMessages and
    /// AppendToHistory put there.
    /// </summary>
    public ObservableCollection<ChatElement> History => _chatHistory.ChatElementsInHistory;

    /// <summary>
    /// Callback assigned from outside; it is invoked only through InvokeChatViewUpdate and is
    /// skipped while null.
    /// </summary>
    public Action UpdateChatView { get; set; }

    /// <summary>
    /// Starts both loads without awaiting them, so they run while navigation proceeds and can
    /// overlap each other.
    /// </summary>
    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        _hcpInformationInit = LoadHcpInformation();
        _chatMessagesInit = InitializeChatMessages();
        return Task.CompletedTask;
    }

    public async Task OnNavigatedTo(INavigationParameters parameters)
    {
        await _hcpInformationInit;
        await _chatMessagesInit;

        //Ensure that we wipe out any existing config for this.
        await _configurationService.SetConfiguration(ConfigurationKeys.ShouldUpdateTelecareChatMessages, false);

        // The view is updated before any forwarded message is sent, so the loaded history is shown
        // first.
        await InvokeChatViewUpdate();
        // Both keys must be present with the right types for the message to be copied into the
        // input and sent as a DigitalAssistant element.
        if (parameters != null && parameters.TryGetValue("ChatMessage", out string message) &&
            parameters.TryGetValue("SendChatMessageToHcp", out bool sendChatMessageToHcp))
        {
            InputMessage = message;
            await SendMessageCommand.ExecuteAsync(ChatElementType.DigitalAssistant);
        }

        // Handlers are attached only after loading and sending finish, so events raised during
        // those steps are not handled here; OnNavigatedFrom removes these same three.
        _configurationService.ConfigurationChanged += OnConfigurationChanged;
        _applicationLifecycle.LifecycleStateChanged += OnLifecycleStateChanged;
        _applyFourBandEqualizerSettingsService.SuccessfullyApplied += OnSuccessfullyAppliedFourBandEqualizerSettings;
    }

    public Task OnNavigatingFrom(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public Task OnNavigatedFrom(INavigationParameters parameters)
    {
        _applyFourBandEqualizerSettingsService.SuccessfullyApplied -= OnSuccessfullyAppliedFourBandEqualizerSettings;
        _configurationService.ConfigurationChanged -= OnConfigurationChanged;
        _applicationLifecycle.LifecycleStateChanged -= OnLifecycleStateChanged;
        // Resetting the page index makes the next visit start again from page zero.
        _pageCounter = 0;

        return Task.CompletedTask;
    }

    [RelayCommand]
    private async Task InvokeChatViewUpdate()
    {
        // When the connectivity check reports no internet, the view callback is not run at all.
        if (await _connectivityWatchDog.IsInternetConnected())
        {
            await _uiThreadService.ExecuteOnUiThread(() => { UpdateChatView?.Invoke(); });
        }
    }

    [RelayCommand]
    private async Task ShowAudiologistInfoPage()
    {
        // Passes the cached details, which are null if LoadHcpInformation did not get any.
        var navigationParameters = new NavigationParameters { { "HcpInformation", _hcpInformation } };
        await _navigationService.NavigateAsync(NavigationPaths.AudiologistInfoView,
            navigationParameters);
    }

    [RelayCommand]
    private async Task Refresh()
    {
        // The finally block clears the flag even if fetching throws. Refresh calls
        // GetChatMessagesAsync directly, so _isChatLoading does not stop it from running alongside
        // another load.
        IsRefreshing = true;
        try
        {
            if (await _connectivityWatchDog.IsInternetConnected())
            {
                // The page index advances before fetching, so each refresh asks for the next page;
                // offline, it stays unchanged.
                _pageCounter++;
                await GetChatMessagesAsync();
            }
            else
            {
                await ShowErrorDialog(_noInternetConnectionErrorMessageMapping);
            }
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    /// <summary>
    /// As an async void handler, its exceptions cannot be caught by the code raising the event.
    /// </summary>
    private async void OnLifecycleStateChanged(object sender, LifecycleState e)
    {
        // On resume the current page is fetched again without the loader, then the view is
        // updated; on pausing, configuration changes are ignored until the next resume.
        if (e == LifecycleState.Resumed)
        {
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
            await FetchAndShowChatMessagesAndMarkAsReadAsync();
            await InvokeChatViewUpdate();
        }

        if (e == LifecycleState.Pausing)
        {
            _configurationService.ConfigurationChanged -= OnConfigurationChanged;
        }
    }

    private async void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
    {
        // Reacts only when the key is present and true; a change to any other key, or a false
        // value, does nothing.
        if (e.TryGetValue<bool>(ConfigurationKeys.ShouldUpdateTelecareChatMessages, out var shouldUpdateChatMessages) &&
            shouldUpdateChatMessages)
        {
            await UpdateChatMessagesOnNotificationReceived();
            await InvokeChatViewUpdate();

            //Avoid keep reloading the chat history whenever the app resumes from background
            await _configurationService.SetConfiguration<bool>(ConfigurationKeys.ShouldUpdateTelecareChatMessages,
                false);
        }
    }

    private async Task UpdateChatMessagesOnNotificationReceived()
    {
        // Going back to page zero makes a notification-triggered reload fetch the first page
        // rather than the last refreshed one.
        _pageCounter = 0;
        await InitializeChatMessages();
    }

    private async Task InitializeChatMessages()
    {
        // The caller returns before the running load completes, so it may not yet see that load's
        // data.
        if (_isChatLoading)
        {
            return;
        }

        _isChatLoading = true;
        try
        {
            await GetChatMessagesAsync();
        }
        finally
        {
            // The flag is cleared even if GetChatMessagesAsync throws, so later calls can load again.
            _isChatLoading = false;
        }
    }

    private async Task LoadHcpInformation()
    {
        // The wrapper carries either details or a result state. Details are cached and shown;
        // otherwise the dialog depends on whether the connectivity check reports internet.
        var hcpInfoWrapper = await _audiologistRepository.GetAsync();
        if (hcpInfoWrapper.HcpInformation != null)
        {
            _hcpInformation = hcpInfoWrapper.HcpInformation;
            UpdateHcpDetails(hcpInfoWrapper.HcpInformation);
        }
        else if (!(await _connectivityWatchDog.IsInternetConnected()))
        {
            await ShowErrorDialog(_noInternetConnectionErrorMessageMapping);
        }
        else
        {
            // Looks up the title and message localisation keys for the failing result state.
            var errorMessageCode = HttpErrorCodeMapper.ErrorCodeToMessageMapping.GetValueOrDefault(hcpInfoWrapper.ResultState);
            await ShowErrorDialog(errorMessageCode);
        }
    }

    private void UpdateHcpDetails(HcpInformation hcpInformation)
    {
        // A null argument leaves the audiologist's image and name unchanged.
        if (hcpInformation == null)
        {
            return;
        }

        AudiologistImageAndNameViewModel.Initialize(hcpInformation.HcpName, hcpInformation.ImageLink);
    }

    private async Task GetChatMessagesAsync()
    {
        // The loader is shown before the fetch with localised text; a fetch that throws still
        // reaches the finally block below.
        await _uiThreadService.ExecuteOnUiThread(async () =>
            await _activityLoaderService.ShowLoader(
                _localizationService.GetLocalizedString(LocalizationKeys
                    .AudiologistChatHistoryLoaderText)));

        try
        {
            await FetchAndShowChatMessagesAndMarkAsReadAsync();
        }
        finally
        {
            // The loader is hidden whether the fetch succeeds or throws.
            await _uiThreadService.ExecuteOnUiThread(async () => await _activityLoaderService.HideLoader());
        }
    }

    private async Task FetchAndShowChatMessagesAndMarkAsReadAsync()
    {
        // The previous page is replaced wholesale; only this page is passed on to display and read
        // marking.
        _chatMessages = (await _chatRepository.GetAsync(_pageCounter, MessageLimit)).ChatMessages;
        ShowChatMessages();
        // Read marking follows display, and notifications are cleared after it, whether or not
        // anything was marked.
        await MarkChatMessagesAsRead();
        ClearAppIconBadgeAndNotifications();
    }

    private void ShowChatMessages()
    {
        // Messages for which the factory returns null are dropped; for example, 20 messages with 3
        // unsupported ones give 17 elements.
        var chatElements = _chatMessages
            .Select(x => _chatElementFactory.CreateTypedChatElement(x))
            .Where(x => x != null).ToList();
        // Equalizer elements get the apply command, so interacting with one runs
        // ApplyFourBandEqualizer.
        foreach (var fourBandEqualizerChatElement in chatElements.OfType<FourBandEqualizerChatElement>())
        {
            fourBandEqualizerChatElement.InteractionCommand = ApplyFourBandEqualizerCommand;
        }

        _chatHistory.InitializeChatHistory(chatElements);
    }

    private async Task MarkChatMessagesAsRead()
    {
        // Selects only unread messages whose origin text equals PORTAL; locally stored sent
        // messages carry APP and are never picked. When none match, no request is made.
        var messagesToMarkAsRead = _chatMessages.Where(x => x.ReadOnDate == null 
                                                            && x.MessageOrigin.Equals(MessageOrigin.PORTAL.ToString()))
            .ToList();
        if (messagesToMarkAsRead is {Count: > 0})
        {
            await _chatRepository.UpdateChatReadStatusAsync(messagesToMarkAsRead.Select(y => y.Id).ToList());
        }
    }

    private void ClearAppIconBadgeAndNotifications()
    {
        _platformNotificationManager.ClearBadgeCount();
        _platformNotificationManager.ClearAllAppNotifications();
    }

    [RelayCommand]
    private async Task ApplyFourBandEqualizer(string id)
    {
        // The current dialog is cancelled before applying settings. Success is reported through
        // the SuccessfullyApplied event, which appends a text element while the page is active.
        await _dialogService.CancelCurrentDialog();
        await _applyFourBandEqualizerSettingsService.ApplyEqualizerSettingsAsync(id).ConfigureAwait(false);
    }

    [RelayCommand]
    private async Task SendMessage(ChatElementType chatElementType)
    {
        // Blank or whitespace input is ignored and left in place.
        if (string.IsNullOrWhiteSpace(InputMessage))
        {
            return;
        }

        if (await _connectivityWatchDog.IsInternetConnected())
        {
            var message = InputMessage;
            // Input is cleared before posting, so on a failed post the text is gone from the box
            // and not added to history; only the error dialog is shown.
            InputMessage = string.Empty;
            ChatResponse chatResponse = new ChatResponse
                { Message = message, MessageType = chatElementType.ToMessageType(), CreatedDate = DateTime.Now };
            var postResult = await _chatRepository.PostMessageAsync(chatResponse);
            if (postResult.PostModelResult.ResultState == HttpOperationResultState.OK)
            {
                // The stored record gets a freshly generated GUID, not a server id, and APP as
                // origin. Serializing null stores the JSON text null as payload.
                ChatInformation resultChatMessage = new ChatInformation
                {
                    Id = Guid.NewGuid().ToString(),
                    Message = chatResponse.Message,
                    CreateDate = chatResponse.CreatedDate,
                    MessageType = chatResponse.MessageType.ToChatElementType(),
                    MessageTypeJson = JsonConvert.SerializeObject(chatResponse.MessageType.ToChatElementType().ToString()),
                    PayloadJson = JsonConvert.SerializeObject(null),
                    MessageOrigin = MessageOrigin.APP.ToString()
                };
                await _chatLocalDataManager.Set(resultChatMessage);

                // Only a successful post is added to the on-screen history.
                await AppendUserInputToLocalChatHistory(message, chatElementType);
            }
            else
            {
                var errorMessageCode = HttpErrorCodeMapper.ErrorCodeToMessageMapping.GetValueOrDefault(postResult.PostModelResult.ResultState);
                await ShowErrorDialog(errorMessageCode);
            }
        }
        else
        {
            await ShowErrorDialog(_noInternetConnectionErrorMessageMapping);
        }
    }

    private async Task AppendUserInputToLocalChatHistory(string input, ChatElementType chatElementType)
    {
        // DigitalAssistant input is shown with the named consent icon, and any other type as plain
        // text. Both are marked as Local elements, and the view is updated afterwards only when
        // online.
        if (chatElementType == ChatElementType.DigitalAssistant)
        {
            var digitalAssistantImageChatElement = new TextWithImageChatElement(ChatElementSource.Local, SessionType.TeleCare,
                DateTime.Now, chatElementType, input, "digitalassistant_consent_icon");
            await AppendToHistory(digitalAssistantImageChatElement);
        }
        else
        {
            var textChatElement = new TextChatElement(ChatElementSource.Local, SessionType.TeleCare, DateTime.Now,
                chatElementType, input);
            await AppendToHistory(textChatElement);
        }

        await InvokeChatViewUpdate();
    }

    private async Task ShowErrorDialog(ErrorMessageMapping errorMessageMapping)
    {
        // Title and message are localisation keys resolved here; the dialog is an info popup, and
        // the call waits on ShowDialog.
        var dialog = _dialogService.CreateDialog()
            .WithTitle(_localizationService.GetLocalizedString(errorMessageMapping.Title))
            .WithMessage(_localizationService.GetLocalizedString(errorMessageMapping.Message))
            .WithPopup(PopupType.Info)
            .Build();
        await _dialogService.ShowDialog(dialog);
    }

    private async void OnSuccessfullyAppliedFourBandEqualizerSettings(string message)
    {
        // Posts nothing to the server; the message only appears in the local history as a text
        // element.
        await AppendUserInputToLocalChatHistory(message, ChatElementType.Text);
    }

    // Thread-safe way to append new elements to the chat history
    private async Task AppendToHistory(TextChatElement chatElement)
    {
        // The parameter type also accepts TextWithImageChatElement, which
        // AppendUserInputToLocalChatHistory passes here for digital assistant messages.
        await _uiThreadService.ExecuteOnUiThread(() => { _chatHistory.Append(chatElement); });
    }
}
