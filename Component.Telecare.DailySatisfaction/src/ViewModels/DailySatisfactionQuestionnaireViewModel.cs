/*
 * Drives a one-question-at-a-time satisfaction questionnaire and posts the collected answers
 * together with a rating. Navigation supplies the rating and a DailySatisfaction whose Questions
 * are looked up by id, starting from InitialQuestionId. Each selected option either points to a
 * next question or, when its NextQuestionId is null, turns the button into the finish action. Each
 * run of the Finish command stores the answer for the current question in a shared response
 * object, then either loads the next question or posts all answers. The post result is handled on
 * the UI thread: success stores the rating locally, failure shows a dialog chosen from a
 * result-state table, and both leave the page.
 */
namespace Component.Telecare.DailySatisfaction.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using Component.Contracts;
    using Component.Contracts.Models;
    using Component.Http.Model;
    using Component.Http.Services.Contracts;
    using Component.Http.Services.HttpManager;
    using Component.Telecare.Core.Abstractions;
    using Component.Telecare.Core.Abstractions.Models;
    using Component.Telecare.DailySatisfaction.Models;
    using Component.Telecare.DailySatisfaction.Services.Interfaces;
    using Microsoft.Extensions.Logging;

    public partial class DailySatisfactionQuestionnaireViewModel : ObservableObject, INavigableTo
    {
        private readonly IInternetConnectivityWatchdog _connectivityWatchDog;
        private readonly IDailySatisfactionLocalDataManager _dailySatisfactionLocalDataManager;
        private readonly IDailySatisfactionRepository _dailySatisfactionRepository;
        private readonly IDialogService _dialogService;
        private readonly ILocalizationService _localizationService;
        private readonly INavigationService _navigationService;
        private readonly ISerializationService _serializationService;
        private readonly IUiThreadService _uiThreadService;
        private readonly ILogger<DailySatisfactionQuestionnaireViewModel> _logger;

        /// <summary>
        /// Maps HTTP result states to pairs of localization keys, title first and message second.
        /// The keys are translated only when a dialog is shown. The constructor fills this once.
        /// </summary>
        private IDictionary<HttpOperationResultState, Tuple<string, string>> _httpErrorCodePointer;

        /// <summary>
        /// Gates FinishCommand. The attribute re-queries CanExecute each time this changes, so the
        /// command stays disabled until an option is chosen for the current question.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(FinishCommand))]
        private bool _finishQuestionnaireEnabled;

        [ObservableProperty]
        private bool _isRequestInProgress;

        [ObservableProperty]
        private string _optionsButtonText;

        [ObservableProperty]
        private ObservableCollection<DailySatisfactionOption> _questionnaireList;

        [ObservableProperty]
        private string _questionText;

        /// <summary>
        /// Changes to this run OnSelectedItemChanging and OnSelectedItemChanged. These move the
        /// IsSelected flag from the old option to the new one and relabel the button.
        /// </summary>
        [ObservableProperty]
        private DailySatisfactionOption? _selectedItem;

        /// <summary>
        /// Accumulates one answer per question id for the lifetime of the view model, across every
        /// question shown.
        /// </summary>
        private readonly SatisfactionResponse _satisfactionResponse = new SatisfactionResponse();

        public DailySatisfactionQuestionnaireViewModel(IInternetConnectivityWatchdog connectivityWatchDog, ISerializationService serializationService, INavigationService navigationService, IDailySatisfactionRepository dailySatisfactionRepository, IDailySatisfactionLocalDataManager dailySatisfactionLocalDataManager, IUiThreadService uiThreadService, ILocalizationService localizationService, IDialogService dialogService, ILogger<DailySatisfactionQuestionnaireViewModel> logger)
        {
            _connectivityWatchDog = connectivityWatchDog;
            _serializationService = serializationService;
            _navigationService = navigationService;
            _dailySatisfactionRepository = dailySatisfactionRepository;
            _dailySatisfactionLocalDataManager = dailySatisfactionLocalDataManager;
            _uiThreadService = uiThreadService;
            _localizationService = localizationService;
            _dialogService = dialogService;
            _logger = logger;
            // The table must exist before any result can be handled. The button starts with the
            // next label until an option's NextQuestionId says otherwise.
            SetupHttpErrorCodeFunctions();
            QuestionnaireList = new ObservableCollection<DailySatisfactionOption>();
            OptionsButtonText = _localizationService.GetLocalizedString(LocalizationKeys.DailySatisfactionQuestionnaireNextButtonTitle);
        }

        /// <summary>
        /// Set from navigation parameters. Until then it is null, and a question lookup then fails
        /// inside GetNextQuestionnaire's catch.
        /// </summary>
        public DailySatisfaction DailySatisfaction { get; set; } = null!;

        public Rating DailySatisfactionRating { get; set; }

        public int QuestionID { get; set; }

        public Task OnNavigatingTo(INavigationParameters parameters)
        {
            return Task.CompletedTask;
        }

        public Task OnNavigatedTo(INavigationParameters parameters)
        {
            // Both parameters are optional. A missing entry leaves the matching properties,
            // including QuestionID, unchanged.
            if (parameters.TryGetValue("DailySatisfactionRating", out Rating ratingParameter))
            {
                DailySatisfactionRating = ratingParameter;
            }

            if (parameters.TryGetValue("DailySatisfaction", out DailySatisfaction parameterDailySatisfaction))
            {
                QuestionID = parameterDailySatisfaction.InitialQuestionId;
                DailySatisfaction = parameterDailySatisfaction;
            }

            // Shows the starting question synchronously. Nothing is fetched here despite the name.
            InitiateWebServiceCall();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs only while FinishQuestionnaireEnabled is true, that is, after an option was chosen
        /// for the current question.
        /// </summary>
        [RelayCommand(CanExecute = nameof(FinishQuestionnaireEnabled))]
        private async Task Finish()
        {
            await FinishQuestionnaire();
        }

        [RelayCommand]
        private void SelectItem(DailySatisfactionOption option)
        {
            SelectedItem = option;
        }

        public void InitiateWebServiceCall()
        {
            // A set IsRequestInProgress flag is consumed here. It is cleared, and the question is
            // not loaded on this call.
            if (IsRequestInProgress)
            {
                IsRequestInProgress = false;
                return;
            }

            FinishQuestionnaireEnabled = false;
            GetNextQuestionnaire(QuestionID);
        }

        /// <summary>
        /// Rebuilds the options as new DailySatisfactionOption objects and replaces the whole
        /// collection rather than editing it, so the view rebinds to the new list.
        /// </summary>
        private void UpdateQuestionnaireListView(DailySatisfactionQuestion question)
        {
            QuestionText = question.QuestionTitle;
            var dailySatisfactionOptions = new List<DailySatisfactionOption>();
            foreach (var questionOption in question.Options)
            {
                var newDailySatisfactionOption = new DailySatisfactionOption
                {
                    OptionId = questionOption.OptionId,
                    OptionTitle = questionOption.OptionTitle,
                    NextQuestionId = questionOption.NextQuestionId
                };
                dailySatisfactionOptions.Add(newDailySatisfactionOption);
            }

            QuestionnaireList = new ObservableCollection<DailySatisfactionOption>(dailySatisfactionOptions);
        }

        /// <summary>
        /// With no connection, a dialog is shown and the page stays open with the saved answers and
        /// Finish still enabled.
        /// </summary>
        private async Task PostDailySatisfactionRatingAsync()
        {
            if (!await _connectivityWatchDog.IsInternetConnected())
            {
                await ShowNoInternetConnection();
                return;
            }
            await _serializationService.SerializeJsonStringAsync(GetSatisfactionResponse(), false);
            // The payload is built from DailySatisfactionRating and every answer saved so far,
            // including the final one just stored by SaveUserOptionSelection.
            var postModelResult = await _dailySatisfactionRepository.PostRatingAsync(GetSatisfactionResponse());
            ValidatePostRatingResponse(postModelResult);
        }

        /// <summary>
        /// Called with false for the outgoing item and true for the incoming one. Both calls enable
        /// Finish, while a null item leaves everything unchanged.
        /// </summary>
        private void SetSelected(bool value)
        {
            if (_selectedItem == null)
            {
                return;
            }
            _selectedItem.IsSelected = value;
            FinishQuestionnaireEnabled = true;
        }

        private void GetNextQuestionnaire(int questionId)
        {
            try
            {
                // First throws when no question has this id. The catch logs it, and whatever
                // question and options were shown stay on screen.
                var question = this.DailySatisfaction.Questions.First(que => que.QuestionId == questionId);
                UpdateQuestionnaireListView(question);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error while fetching next questionnaire");
            }
        }

        private async Task FinishQuestionnaire()
        {
            // Saving comes first, so the answer to the question being left, or to the last
            // question, is in the response before the post or the move.
            SaveUserOptionSelection();

            // The finish case is detected by comparing the button label with the localized finish
            // title. SetOptionButtonText assigns that title when the selected option has no next
            // question.
            if (OptionsButtonText.Equals(_localizationService.GetLocalizedString(LocalizationKeys.DailySatisfactionQuestionnaireFinishButtonTitle)))
            {
                // ConfigureAwait(false) can resume off the UI thread. That is why
                // ValidatePostRatingResponse marshals its UI work through the UI thread service.
                await PostDailySatisfactionRatingAsync().ConfigureAwait(false);
                return;
            }

            // Example: on question 1, choosing an option with NextQuestionId 4 first saves an
            // answer with QuestionId 1, then sets QuestionID to 4, and question 4 is shown.
            if (_selectedItem!.NextQuestionId != null)
            {
                QuestionID = _selectedItem!.NextQuestionId!.Value;
            }

            GetNextQuestionnaire(QuestionID);
            // Disabled after the new question is shown, so Finish waits for a fresh choice.
            // SelectedItem still refers to the option from the previous list.
            FinishQuestionnaireEnabled = false;
        }

        /// <summary>
        /// Each call builds a new response object that pairs the current rating with the saved
        /// answers.
        /// </summary>
        private SatisfactionResponse GetSatisfactionResponse()
        {
            return new SatisfactionResponse
            {
                SatisfactionRating = DailySatisfactionRating,
                QuestionAnswerResponses = _satisfactionResponse.QuestionAnswerResponses
            };
        }

        private void ValidatePostRatingResponse(Response<DailySatisfactionQuestion> postModelResult)
        {
            // Every step after the post runs inside this UI-thread callback in order: dialogs,
            // list update, local storage and navigation.
            _uiThreadService.ExecuteOnUiThread(async () =>
            {
                if (HttpOperationResultState.Success == postModelResult.ResultState)
                {
                    await DisplayRatingSuccessAlert();
                    var question = postModelResult.Content;
                    // A successful post may return a question in Content. When present, it is
                    // shown before the page is left.
                    if (question != null)
                    {
                        UpdateQuestionnaireListView(question);
                    }
                    var ratingNavigationArgs = new DailySatisfactionRatingNavigationArgs(DailySatisfactionRating);
                    // The stored setting is read, its Rating is updated, and it is written back,
                    // so the setting's other fields are kept.
                    var setting = await _dailySatisfactionLocalDataManager.Get();
                    setting.Rating = DailySatisfactionRating;
                    await _dailySatisfactionLocalDataManager.Set(setting);
                }
                else
                {
                    await HandleHttpOperationResultState(postModelResult.ResultState);
                    new DailySatisfactionRatingNavigationArgs(Rating.None);
                }
                // Reached on success and on every failure state, so the page is left after any
                // completed post. The no-internet path returns earlier and does not reach here.
                await _navigationService.GoBackAsync();
            });
        }

        private async Task DisplayRatingSuccessAlert()
        {

            var message = _localizationService.GetLocalizedString(LocalizationKeys.DailySatisfactionRatingDialogMessage) + "\n" + _localizationService.GetLocalizedString(LocalizationKeys.DailySatisfactionRatingThankYouNote);
            var title = _localizationService.GetLocalizedString(LocalizationKeys.DailySatisfactionRatingDialogTitle);
            var ratingDialog = _dialogService.CreateDialog().WithTitle(title).WithMessage(message).WithPopup(PopupType.Success).Build();
            await _dialogService.ShowDialog(ratingDialog);
        }

        /// <summary>
        /// Success and Cancelled show nothing. States in the table get their own title and message,
        /// and any other state falls back to the GenericError pair.
        /// </summary>
        private async Task HandleHttpOperationResultState(HttpOperationResultState resultState)
        {
            if (HttpOperationResultState.Success == resultState)
            {
                return;
            }

            if (HttpOperationResultState.Cancelled == resultState)
            {
                return;
            }

            if (_httpErrorCodePointer.ContainsKey(resultState))
            {
                await ShowErrorDialog(_httpErrorCodePointer[resultState].Item1, _httpErrorCodePointer[resultState].Item2);
                return;
            }

            await ShowErrorDialog(_httpErrorCodePointer[HttpOperationResultState.GenericError].Item1, _httpErrorCodePointer[HttpOperationResultState.GenericError].Item2);
        }

        /// <summary>
        /// Both arguments are localization keys, not display text. They are translated here.
        /// </summary>
        private async Task ShowErrorDialog(string title, string message)
        {
            var dialogOption = _dialogService.CreateDialog().WithTitle(_localizationService.GetLocalizedString(title)).WithMessage(_localizationService.GetLocalizedString(message)).WithPopup(PopupType.FailureWithDismiss).Build();
            await _dialogService.ShowDialog(dialogOption);
        }

        private void SetupHttpErrorCodeFunctions()
        {
            _httpErrorCodePointer =
                new Dictionary<HttpOperationResultState, Tuple<string, string>>
                {
                    {
                        HttpOperationResultState.UnauthorizedRequest,
                        new Tuple<string, string>(LocalizationKeys.HttpErrorMessagesUnauthorizedRequestTitle, LocalizationKeys.HttpErrorMessagesUnauthorizedRequestMessage)
                    },
                    {
                        HttpOperationResultState.BadRequest,
                        new Tuple<string, string>(LocalizationKeys.HttpErrorMessagesBadRequestTitle, LocalizationKeys.HttpErrorMessagesBadRequestMessage)
                    },
                    {
                        HttpOperationResultState.InternalServerError,
                        new Tuple<string, string>(LocalizationKeys.HttpErrorMessagesInternalServerErrorTitle, LocalizationKeys.HttpErrorMessagesInternalServerErrorMessage)
                    },
                    {
                        HttpOperationResultState.RequestError,
                        new Tuple<string, string>(LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionTitle, LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionMessage)
                    },
                    {
                        HttpOperationResultState.GenericError,
                        new Tuple<string, string>(LocalizationKeys.HttpErrorMessagesHttpRequestErrorTitle, LocalizationKeys.HttpErrorMessagesHttpRequestErrorMessage)
                    }
                };
        }

        /// <summary>
        /// Uses the same keys as the RequestError entry, so a missing connection and a request
        /// error show the same dialog.
        /// </summary>
        private async Task ShowNoInternetConnection()
        {
            await ShowErrorDialog(LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionTitle, LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionMessage);
        }

        /// <summary>
        /// Runs before the backing field changes, so SetSelected still sees the previous option and
        /// clears its IsSelected flag.
        /// </summary>
        partial void OnSelectedItemChanging(DailySatisfactionOption? value)
        {
            SetSelected(false);
        }

        /// <summary>
        /// Runs after the field holds the new option, which SetSelected marks and
        /// SetOptionButtonText reads.
        /// </summary>
        partial void OnSelectedItemChanged(DailySatisfactionOption? value)
        {
            SetSelected(true);
            SetOptionButtonText();
        }


        /// <summary>
        /// An option with no NextQuestionId ends the questionnaire, so the button shows the finish
        /// title. Otherwise it shows the next title.
        /// </summary>
        private void SetOptionButtonText()
        {
            OptionsButtonText = SelectedItem!.NextQuestionId == null
                ? _localizationService.GetLocalizedString(LocalizationKeys.DailySatisfactionQuestionnaireFinishButtonTitle)
                : _localizationService.GetLocalizedString(LocalizationKeys.DailySatisfactionQuestionnaireNextButtonTitle);
        }

        /// <summary>
        /// Keyed by QuestionID, which FinishQuestionnaire advances only after this call, so the
        /// answer is recorded against the question that was on screen.
        /// </summary>
        private void SaveUserOptionSelection()
        {
            _satisfactionResponse.QuestionAnswerResponses ??= new List<QuestionAnswerResponse>();
            // A Finish tapped again after a failed post answers the same question again, so its
            // earlier answer is replaced.
            _satisfactionResponse.QuestionAnswerResponses.RemoveAll(answer => answer.QuestionId == QuestionID);
            _satisfactionResponse.QuestionAnswerResponses.Add(new QuestionAnswerResponse { OptionId = _selectedItem!.OptionId, QuestionId = QuestionID });
        }
    }
}
