/*
 * Handles chat content for a wizard-style chat. Environment info, avatar, waiting message and
 * scrolling complete without showing anything. Suggestions, remote messages, videos and images
 * become chat elements and all pass through Append. Append adjusts the streaming-source text flag,
 * may make a remote revertible element the undo target, adds the element to the history and
 * last-received lists on the UI thread, then asks the view to refresh. After a revert,
 * IsLastSelectionReverted stops the next appended element from becoming an undo target, and Append
 * clears that flag once the element is added.
 */
using Component.Contracts;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Chat.Enums;
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.Domain.Model;
using Microsoft.Extensions.Logging;

namespace Component.DigitalAssistant.Chat
{
    public class WizardContentHandler : ChatContentHandler
    {
        private readonly INavigationService _navigationService;
        private readonly IDigitalAssistantClientAdapter _clientAdapter;
        private readonly IChatViewHandler _chatViewHandler;
        private readonly IUiThreadService _uiThreadService;
        /// <summary>
        /// Set by ClearChatElementsUponRevertAction and cleared by Append after each added element.
        /// </summary>
        private bool IsLastSelectionReverted { set; get; } = false;
        /// <summary>
        /// Remembers that streaming-source text was showing while animation or icon-text elements
        /// hid it, so it can be restored afterwards.
        /// </summary>
        private bool InitialStatusOfShowStreamingSourceText { set; get; } = false;
        public WizardContentHandler(ILocalizationService localizationService, ILogger<ChatContentHandler> logger, IEnvironmentHandler environmentHandler, INavigationService navigationService, IDigitalAssistantClientAdapter clientAdapter, IChatViewHandler chatViewHandler, IUiThreadService uiThreadService) : base(environmentHandler, localizationService, logger, clientAdapter, chatViewHandler, navigationService, uiThreadService)
        {
            _navigationService = navigationService;
            _clientAdapter = clientAdapter;
            _chatViewHandler = chatViewHandler;
            _uiThreadService = uiThreadService;
            this.Company = Company.BEC;
        }

        public override async Task AppendEnvironmentInfo()
        {
            await Task.FromResult(true);
        }

        public override async Task AppendDigitalAssistantAvatarToChat()
        {
            await Task.FromResult(true);
        }

        public override async Task AppendDialogEngineUserInputSuggestionsToChat(SuggestionDto suggestion)
        {
            if (suggestion == null) return;
            // The button type takes priority, so a button suggestion that also has a ContentUri
            // still becomes a button element.
            if (suggestion.IsButtonType)
            {
                await Append(
                    new SuggestionButtonChatElement(
                        suggestion,
                        AppendSelectedSuggestionToChat,
                        ProcessUserSelection));
            }
            else if (string.IsNullOrEmpty(suggestion.ContentUri))
            {
                await Append(new SuggestionChatElement(suggestion, AppendSelectedSuggestionToChat, ProcessUserSelection));
            }
            else
            {
                await Append(new SuggestionWithIconChatElement(suggestion, AppendSelectedSuggestionToChat, ProcessUserSelection));
            }
        }

        /// <summary>
        /// Passed to every suggestion element as its selection callback; it ignores the input and
        /// clears the chat history.
        /// </summary>
        private async Task AppendSelectedSuggestionToChat(string input) => await ClearChatHistory();

        public override async Task AppendWaitingMessage()
        {
            await Task.FromResult(true);
        }

        public override async Task Append(ChatElement element)
        {
            if (element == null) return;
            RefreshStreamingSourceStatus(element);

            // The check runs before AddElements, so LastReceivedChatElements counts only elements
            // added earlier.
            if (IsChatElementEligibleForUndo(element))
            {
                UserSelectedChatElement = element as RevertibleChatElement;
                // The element's own interaction is replaced, so tapping it reverts the user's
                // selection instead.
                element.Interaction = RevertUserSelection;
            }

            await AddElements(false, element);
            // The flag is reset only after the eligibility check, so the first element after a
            // revert is never made an undo target.
            this.IsLastSelectionReverted = false;
            _chatViewHandler.NotifyUpdateView(false);
        }

        public override async Task AppendRemoteMessage(MessageDto message)
        {
            if (message == null) return;

            if (string.IsNullOrEmpty(message.ContentUri))
            {
                // Messages with a ContentUri become icon elements, which also hide
                // streaming-source text while they are appended.
                await Append(new TextChatElement(ChatElementSource.Remote, message));
            }
            else
            {
                await Append(new TextWithIconChatElement(ChatElementSource.Remote, message));
            }
        }

        public override async Task ChangeStyle(string style)
        {
            await _uiThreadService.ExecuteOnUiThread(() =>
            {
                _chatViewHandler.NotifyUpdateStyle(style);
            });
        }

        public override Task ScrollToEndOfChatHistory()
        {
            return Task.CompletedTask;
        }

        protected override async Task AppendVideo(string title, string description, Uri videoUri, Uri? previewUri)
        {
            await this.Append(new VideoChatElement
            {
                Title = title,
                Description = description,
                MediaLinkUri = videoUri,
                ThumbnailPreviewImageUri = previewUri,
                Interaction = () => OpenVideo(videoUri)
            });
        }

        protected override async Task AppendImage(string title, string description, Uri imageUri)
        {
            // The image opens through the client adapter on a thread-pool task; a null imageUri
            // passes null for both the image string and the opened URI.
            await this.Append(new ImageChatElement
            {
                ImageUri = imageUri?.ToString(),
                Title = title,
                Description = description,
                Interaction = () => Task.Run(() =>
                {
                    _clientAdapter.OpenUri(imageUri?.AbsoluteUri);
                })
            });
        }

        public override async Task ClearChatElementsUponRevertAction(DigitalAssistantNode nodeToRevert)
        {
            // A null node leaves both the chat and the reverted flag unchanged.
            if (nodeToRevert == null) return;

            await base.ClearChatElementsUponRevertAction(nodeToRevert);
            IsLastSelectionReverted = true;
        }

        protected override async Task AddElements(bool groupChat = true, params ChatElement[] elements)
        {
            if (elements == null) return;

            await _uiThreadService.ExecuteOnUiThread(async () =>
            {
                // Both lists change together on the UI thread, and the last-received list is what
                // the undo eligibility check counts.
                _chatElementsInHistory.AddRange(elements);
                LastReceivedChatElements.AddRange(elements);
            });
        }

        private bool IsChatElementEligibleForUndo(ChatElement element)
        {
            // An element qualifies only if it came from the remote side, is revertible, earlier
            // elements have been received, and no revert happened since the last append.
            return !IsLastSelectionReverted
                && element != null
                && element.Source == ChatElementSource.Remote
                && element is RevertibleChatElement
                && LastReceivedChatElements?.Count > 0;
        }

        private Task OpenVideo(Uri videoUri)
        {
            // A null URI makes the interaction complete without navigating.
            if (videoUri == null) return Task.CompletedTask;

            var navigationParameters = new NavigationParameters();
            // The URI is passed as its original string under the media parameter key for the video
            // page.
            navigationParameters.Add(Constants.MediaUriNavigationParamaterKey, videoUri.OriginalString);

            return _uiThreadService.ExecuteOnUiThread(() =>
            {
                _navigationService.NavigateAsync(DigitalAssistantNavigationPaths.DA_VIDEO_PAGE, navigationParameters);
            });
        }

        private void RefreshStreamingSourceStatus(ChatElement element)
        {
            // Animation and icon-text elements turn the text off. The earlier state is OR-ed in,
            // so a run of such elements keeps a remembered true.
            if (element is AnimationChatElement
                || element is TextWithIconChatElement)
            {
                InitialStatusOfShowStreamingSourceText = InitialStatusOfShowStreamingSourceText || ShowStreamingSourceText;
                ShowStreamingSourceText = false;
                return;
            }

            // For example, with the text showing, an animation element sets the remembered flag
            // true and hides the text; the next plain text element shows it again and clears the
            // remembered flag. If nothing was remembered, the current setting is left as it is.
            if (InitialStatusOfShowStreamingSourceText)
            {
                ShowStreamingSourceText = InitialStatusOfShowStreamingSourceText;
                InitialStatusOfShowStreamingSourceText = false;
            }
        }
    }
}
