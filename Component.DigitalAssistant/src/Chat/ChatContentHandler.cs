/*
 * Maintains the digital assistant's chat transcript. It keeps a private batching collection of
 * chat elements, exposed read-only, plus a second collection that also receives every element this
 * class adds. The public append methods build text, image, video, suggestion and animation
 * elements, and all of them go through Append. For a local (user) element, Append first strips
 * pending suggestion elements, disables revert on older entries and puts back the messages held in
 * any suggestion group. All changes to the collections take a one-slot semaphore and run through
 * the UI thread service. Failures are logged and answered with a localized try-again message, and
 * after each add or remove the chat view handler is told to refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Chat.Enums;
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.Utils;
using Microsoft.Extensions.Logging;

namespace Component.DigitalAssistant.Chat
{
    /// <summary>
    /// Most members are virtual, so a subclass can change how individual element kinds are appended
    /// or grouped.
    /// </summary>
    public class ChatContentHandler : IChatContentHandler, INotifyPropertyChanged
    {
        /// <summary>
        /// Image name for the assistant avatar that AppendDigitalAssistantAvatarToChat inserts
        /// before a new run of remote elements.
        /// </summary>
        private const string ConsentIcon = "digitalassistant_consent_icon";
        private readonly IEnvironmentHandler _environmentHandler;
        private readonly ILocalizationService _localizationService;
        protected readonly ILogger<ChatContentHandler> _logger;
        private readonly IDigitalAssistantClientAdapter _clientAdapter;
        private readonly IChatViewHandler _chatViewHandler;
        private readonly INavigationService _navigationService;
        private readonly IUiThreadService _uiThreadService;
        /// <summary>
        /// Backing list for ChatElementsInHistory; every change to it in this class happens while
        /// _chatElementsSemaphore is held.
        /// </summary>
        protected readonly BatchingObservableCollection<ChatElement> _chatElementsInHistory;
        /// <summary>
        /// Only one slot and not reentrant, so code holding it must not call Append or AddElements.
        /// That is why ProcessException is awaited only after the finally block has released it.
        /// </summary>
        private readonly SemaphoreSlim _chatElementsSemaphore = new(1, 1);
        private const string JumpingDotsLottieAnimation = "jumpingdots.json";

        /// <summary>
        /// Read-only view over _chatElementsInHistory, so observers see the same changes but cannot
        /// add or remove elements themselves.
        /// </summary>
        public ReadOnlyObservableCollection<ChatElement> ChatElementsInHistory { get; }
        /// <summary>
        /// Gets every element passed to AddElements, including remote suggestions that the history
        /// folds into a group. RemoveElements never touches it; only ClearActiveSession or the
        /// setter empties it.
        /// </summary>
        public BatchingObservableCollection<ChatElement> LastReceivedChatElements { get; set; }
        public bool LastMessageWasFinal { get; set; }
        public Domain.Model.Company Company { get; protected set; }

        public string StreamingSource { get; set; }
        public bool ShowStreamingSourceText { get; set; }

        /// <summary>
        /// Passed into each SuggestionChatElement when it is created, so it must be assigned before
        /// suggestions are appended.
        /// </summary>
        public Func<string, Task> ProcessUserSelection { get; set; }
        public Func<Task> RevertUserSelection { get; set; }
        public RevertibleChatElement UserSelectedChatElement { get; set; }

        public ChatContentHandler(IEnvironmentHandler environmentHandler, ILocalizationService localizationService,
            ILogger<ChatContentHandler> logger, IDigitalAssistantClientAdapter clientAdapter,
            IChatViewHandler chatViewHandler, INavigationService navigationService, IUiThreadService uiThreadService)
        {
            // Starts as Unknown; only this class or a subclass can change it, through the
            // protected setter.
            Company = Domain.Model.Company.Unknown;
            _environmentHandler = environmentHandler;
            _localizationService = localizationService;
            _logger = logger;
            _clientAdapter = clientAdapter;
            _chatViewHandler = chatViewHandler;
            _navigationService = navigationService;
            _uiThreadService = uiThreadService;
            _chatElementsInHistory = new BatchingObservableCollection<ChatElement>();
            ChatElementsInHistory = new ReadOnlyObservableCollection<ChatElement>(_chatElementsInHistory);
            LastReceivedChatElements = new BatchingObservableCollection<ChatElement>();
        }

        public virtual async Task RemoveWaitingMessage()
        {
            // If there are no placeholders, RemoveElements still runs with an empty array and
            // still refreshes the view.
            var waitingMessages = GetWaitingMessages();
            await RemoveElements(waitingMessages.ToArray());
        }

        public virtual async Task AppendEnvironmentInfo()
        {
            var dtEnv = await _environmentHandler.GetCurrentEnvironment();
            var environmentMessage = new MessageDto
            {
                DisplayText = $"You are connected to {dtEnv}..."
            };

            // Only writes the line when the environment is known and the history is empty, so it
            // can only ever be the first element.
            var shouldLogEnvChange = dtEnv != Contracts.Models.Environment.Unknown &&
                                     !ChatElementsInHistory.Any();
            if (shouldLogEnvChange)
                await Append(new TextChatElement(ChatElementSource.Local, environmentMessage));
        }

        public virtual async Task AppendDigitalAssistantAvatarToChat()
        {
            // The avatar opens each new assistant turn: it is added when the history is empty or
            // the last element came from the user, so consecutive remote elements share one
            // avatar.
            if (!_chatElementsInHistory.Any() || _chatElementsInHistory.Last().Source == ChatElementSource.Local)
                await Append(new FramelessImageChatElement(ChatElementSource.Remote, ConsentIcon));
        }

        public async Task AppendVideo(string title, string description, string videoUrl, string previewUrl)
        {
            // If either URL fails to parse, nothing is appended, not even the description;
            // CreateUri has already logged the error.
            if (!CreateUri(videoUrl, out var videoUri) || !CreateUri(previewUrl, out var previewUri))
            {
                return;
            }

            await AppendVideo(title, description, videoUri, previewUri);
        }

        protected virtual async Task AppendVideo(string title, string description, Uri videoUri, Uri previewUri)
        {
            // The description and the video are two separate Append calls, so each one takes the
            // semaphore and refreshes the view on its own.
            await AppendRemoteMessage(new MessageDto { DisplayText = description });
            await Append(new VideoChatElement
            {
                Title = title,
                MediaLinkUri = videoUri,
                ThumbnailPreviewImageUri = previewUri,
                Interaction = () => OpenVideo(videoUri)
            });
        }

        private Task OpenVideo(Uri videoUri)
        {
            var parameters = new Component.DigitalAssistant.Models.NavigationParameters();
            // The video page receives the URI exactly as originally written, not a normalized
            // form.
            parameters.Add(Constants.MediaUriNavigationParamaterKey, videoUri.OriginalString);

            // The returned task is the UI-thread dispatch; the navigation call inside it is
            // started there.
            return _uiThreadService.ExecuteOnUiThread(() =>
            {
                _navigationService.NavigateAsync(DigitalAssistantNavigationPaths.DA_VIDEO_PAGE, parameters);
            });
        }

        public async Task AppendImage(string title, string description, string imageUrl)
        {
            if (!CreateUri(imageUrl, out var imageUri))
            {
                return;
            }

            await AppendImage(title, description, imageUri);
        }

        protected virtual async Task AppendImage(string title, string description, Uri imageUri)
        {
            await AppendRemoteMessage(new MessageDto { DisplayText = description });
            // ImageUri holds ToString() for display, while the interaction passes AbsoluteUri to
            // the client adapter on a thread-pool task.
            await Append(new ImageChatElement
            {
                ImageUri = imageUri.ToString(),
                Title = title,
                Interaction = () => Task.Run(() =>
                {
                    _clientAdapter.OpenUri(imageUri.AbsoluteUri);
                })
            });
        }

        private bool CreateUri(string videoUrl, out Uri videoUri)
        {
            // Uri(string) accepts only absolute URIs. A relative string such as "img/a.png" throws
            // UriFormatException and null throws ArgumentNullException; both end up as false with
            // a null out value.
            try
            {
                videoUri = new Uri(videoUrl);
            }
            catch (Exception)
            {
                _logger.LogError($"Could not create Uri from '{videoUrl}'");
                videoUri = null;
                return false;
            }

            return true;
        }

        public virtual async Task AppendDialogEngineUserInputSuggestionsToChat(SuggestionDto suggestion)
        {
            // A null suggestion is ignored, so nothing is appended and the view is not refreshed.
            if (suggestion == null)
                return;

            // AppendSelectedSuggestionToChat echoes the user's choice into the chat, while
            // ProcessUserSelection handles the choice itself.
            var optionChatElement =
                new SuggestionChatElement(suggestion, AppendSelectedSuggestionToChat, ProcessUserSelection);

            await Append(optionChatElement);
        }

        private async Task AppendSelectedSuggestionToChat(string input)
        {
            // The echo is local, so appending it clears pending suggestions. Because it is a
            // RevertibleChatElement (UserSelectedChatElement holds it), it also switches off
            // revert on every earlier element.
            var userSelectedChatElement = new TextChatElement(ChatElementSource.Local, new MessageDto { DisplayText = input })
            {
                Interaction = RevertUserSelection
            };
            UserSelectedChatElement = userSelectedChatElement;
            await Append(userSelectedChatElement);
        }

        public virtual async Task AppendRemoteMessage(MessageDto message)
        {
            var remoteMessage = new TextChatElement(ChatElementSource.Remote, message);
            await Append(remoteMessage);
        }

        private void UpdateView(bool shouldScrollToEnd = false)
        {
            _chatViewHandler.NotifyUpdateView(shouldScrollToEnd);
        }

        public virtual async Task AppendWaitingMessage()
        {
            // At most one placeholder is shown; a second call while one exists returns at once,
            // without adding another avatar or waiting.
            if (GetWaitingMessages().Any())
                return;

            await AppendDigitalAssistantAvatarToChat();
            await Append(new AnimationChatElement { LottieAnimation = JumpingDotsLottieAnimation });

            // Callers wait a further second after the dots appear.
            await DelayToFixIosUiTimingIssuesAndToMakeAssistantFeelMoreNatural();
        }

        private static async Task DelayToFixIosUiTimingIssuesAndToMakeAssistantFeelMoreNatural()
        {
            await Task.Delay(1000);
        }

        public virtual async Task Append(ChatElement element)
        {
            // Example: history is [avatar, Group{Messages:[A], Suggestions:[s1,s2]}] and the user
            // picks s1. The group is removed, A is re-added, then the user text is appended,
            // giving [avatar, A, user text].
            if (element.Source == ChatElementSource.Local)
            {
                // The array is captured before removal so that HandlePreviousGroupChat can still
                // read the groups that were just taken out.
                var suggestions = _chatElementsInHistory.Where(e => (e is SuggestionChatElement ||
                                                                     e is GroupedTextSuggestionChatElement)).ToArray();
                await RemoveElements(suggestions);

                if (element is RevertibleChatElement) DisableRevertActionForAllElementsInChatHistory();
                await HandlePreviousGroupChat(suggestions);
            }

            // Grouping only affects remote suggestions, so local elements and other remote
            // elements are added as they are.
            await AddElements(groupChat: true, element);
        }

        private async Task HandlePreviousGroupChat(ChatElement[] suggestions)
        {
            // The null and empty checks come before taking the semaphore, so Append calls without
            // suggestions skip locking entirely.
            if (suggestions == null || suggestions.Length < 1) return;
            var failed = false;

            await _chatElementsSemaphore.WaitAsync();

            try
            {
                var groups = suggestions
                    .Where(x => x != null) 
                    .OfType<GroupedTextSuggestionChatElement>() 
                    .ToList();

                // Returning inside try still reaches the finally block, so the semaphore is
                // released.
                if (groups.Count == 0) return;

                // Each group contributes its messages in order, followed by its programming
                // element if it has one, and null entries are dropped. The result is appended at
                // the end of the history, not at the group's old position.
                var elementsToAdd = groups
                    .SelectMany(group =>
                        group.Messages.Cast<ChatElement>().Concat(
                            group.ProgrammingChat == null
                                ? Enumerable.Empty<ChatElement>()
                                : new[] { group.ProgrammingChat }))
                    .Where(x => x != null) 
                    .ToList();

                if (elementsToAdd.Count == 0) return;

                await _uiThreadService.ExecuteOnUiThread(() =>
                {
                    _chatElementsInHistory.AddRange(elementsToAdd);
                    LastReceivedChatElements.AddRange(elementsToAdd);
                });
            }
            catch (Exception exception)
            {
                _logger.LogError("Failed to HandlePreviousGroupChat , Error :{0}, {1}", exception.Message, exception);
                failed = true;
            }
            finally
            {
                _chatElementsSemaphore.Release();
            }

            // Runs only after the release, because ProcessException goes back through Append and
            // would otherwise wait on the semaphore forever.
            if (failed) await ProcessException();
        }


        /// <summary>
        /// Only element properties change here, not the collection, so it runs without the
        /// semaphore.
        /// </summary>
        private void DisableRevertActionForAllElementsInChatHistory()
        {
            foreach (var element in
                     _chatElementsInHistory.Where(e => e is RevertibleChatElement { CanRevert: true }))
                (element as RevertibleChatElement).CanRevert = false;
        }

        protected virtual async Task AddElements(bool groupChat = true, params ChatElement[] elements)
        {
            // A null array is ignored without refreshing the view; null entries inside a non-null
            // array are skipped one by one.
            if (elements == null) return;
            var failed = false;

            await _chatElementsSemaphore.WaitAsync();

            try
            {
                await _uiThreadService.ExecuteOnUiThread(() =>
                {
                    _chatElementsInHistory.StartBatchUpdate();
                    LastReceivedChatElements.StartBatchUpdate();

                    foreach (var element in elements)
                    {
                        if (element is null) continue;

                        // Remote suggestions are folded into a group instead of being added to the
                        // history directly, but they still go into LastReceivedChatElements as
                        // single elements.
                        if (groupChat && ShouldAddToGroupChatElements(element))
                        {
                            AddToGroupChatElements(element);
                        }
                        else
                        {
                            _chatElementsInHistory.Add(element);
                        }

                        LastReceivedChatElements.Add(element);
                    }

                    _chatElementsInHistory.FinishBatchUpdate();
                    LastReceivedChatElements.FinishBatchUpdate();
                });
            }
            catch (Exception exception)
            {
                _logger.LogError("Failed to AddElements , Error :{0}, {1}", exception.Message, exception);
                failed = true;
            }
            finally
            {
                _chatElementsSemaphore.Release();
            }

            // The view is refreshed and scrolled to the end even after a failure, once the
            // try-again message has been appended.
            if (failed) await ProcessException();

            UpdateView(true);
        }

        private async Task RemoveElements(params ChatElement[] elements)
        {
            if (elements == null) return;
            var failed = false;

            await _chatElementsSemaphore.WaitAsync();
            try
            {
                await _uiThreadService.ExecuteOnUiThread(() =>
                {
                    // Only the history loses these elements; LastReceivedChatElements keeps them.
                    _chatElementsInHistory.RemoveRange(elements);
                });
            }
            catch (Exception exception)
            {
                _logger.LogError("Failed to RemoveElements , Error :{0}, {1}", exception.Message, exception);
                failed = true;
            }
            finally
            {
                _chatElementsSemaphore.Release();
            }

            if (failed) await ProcessException();

            // Unlike AddElements, this refresh does not scroll to the end.
            UpdateView();
        }

        /// <summary>
        /// Resets the streaming flag and empties both collections. There is no catch, so failures
        /// reach the caller, and no view refresh follows.
        /// </summary>
        public async Task ClearActiveSession()
        {
            await _chatElementsSemaphore.WaitAsync();
            try
            {
                await _uiThreadService.ExecuteOnUiThread(() =>
                {
                    ShowStreamingSourceText = false;
                    _chatElementsInHistory.Clear();
                    LastReceivedChatElements.Clear();
                });
            }
            finally { _chatElementsSemaphore.Release(); }
        }

        /// <summary>
        /// Empties only the history; LastReceivedChatElements and the streaming flag are kept.
        /// </summary>
        public async Task ClearChatHistory()
        {
            await _chatElementsSemaphore.WaitAsync();
            try
            {
                await _uiThreadService.ExecuteOnUiThread(() =>
                {
                    _chatElementsInHistory.Clear();
                });
            }
            finally { _chatElementsSemaphore.Release(); }
        }

        private void AddToGroupChatElements(ChatElement element)
        {
            // The first group already in the history is reused, so all remote suggestions end up
            // in a single group.
            var suggestionGroup = _chatElementsInHistory.Where(x => x != null).OfType<GroupedTextSuggestionChatElement>()
                                      .FirstOrDefault()
                                  ?? new GroupedTextSuggestionChatElement();
            // Example: a remote text T followed by s1 and s2 in one call. For s1, T is moved into
            // a new group, s1 is added and the group is appended. For s2, the last element is that
            // group itself, so it is removed, s2 is added and the group is appended again, giving
            // Group{Messages:[T], Suggestions:[s1,s2]}.
            var lastElement = _chatElementsInHistory.LastOrDefault();
            if (lastElement != null)
            {
                _chatElementsInHistory.Remove(lastElement);
                // A last element of any other type, including the group itself, is removed and not
                // stored in the group.
                switch (lastElement)
                {
                    case TextChatElement textElement:
                        suggestionGroup.Messages.Add(textElement);
                        break;
                    case ProgrammingChatElement programmingChatElement:
                        suggestionGroup.ProgrammingChat = programmingChatElement;
                        break;
                }
            }

            if (element is SuggestionChatElement suggestionChatElement) suggestionGroup.Suggestions.Add(suggestionChatElement);

            // The streaming settings are copied every time, so the group shows the values current
            // at its last update.
            suggestionGroup.ShowStreamingSourceText = ShowStreamingSourceText;
            suggestionGroup.StreamingSource = StreamingSource;

            // The Contains check re-adds the group, which may have been removed above, so it
            // always ends up last.
            if (!_chatElementsInHistory.Contains(suggestionGroup)) _chatElementsInHistory.Add(suggestionGroup);
        }

        private bool ShouldAddToGroupChatElements(ChatElement element)
        {
            // Only suggestions from the remote side are grouped.
            return element != null && element is SuggestionChatElement && element.Source == ChatElementSource.Remote;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public List<ChatElement> GetWaitingMessages()
        {
            // A waiting message is a remote animation element; any other animation or a local one
            // is never treated as a placeholder.
            bool ElementIsWaitingMessage(ChatElement element) =>
                element.Type == ChatElementType.Animation &&
                element.Source == ChatElementSource.Remote && element is AnimationChatElement;

            return _chatElementsInHistory.Where(ElementIsWaitingMessage).ToList();
        }

        public async Task ProcessException()
        {
            // Waits a second before showing the localized try-again text as an assistant message.
            await DelayToFixIosUiTimingIssuesAndToMakeAssistantFeelMoreNatural();
            await AppendRemoteMessage(new MessageDto
            {
                DisplayText = _localizationService.GetLocalizedString(LocalizationKeys.TryAgainLater)
            });
        }

        public virtual async Task ChangeStyle(string style)
        {
            // Does nothing and completes at once; subclasses can override it.
            await Task.FromResult(true);
        }

        public virtual async Task ClearChatElementsUponRevertAction(DigitalAssistantNode nodeToRevert)
        {
            if (nodeToRevert == null) { return; }
            // Every element created at or after the node's process time is removed; an element
            // stamped exactly at ProcessTime goes too, because the comparison is >=.
            var elements = _chatElementsInHistory.Where(e => e.CreationDate >= nodeToRevert.ProcessTime).ToArray();

            await RemoveElements(elements);
        }

        public virtual Task ScrollToEndOfChatHistory()
        {
            // Only asks the view to scroll; the collections are not touched.
            UpdateView(true);
            return Task.CompletedTask;
        }
    }
}
