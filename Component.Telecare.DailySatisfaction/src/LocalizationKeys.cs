/*
 * Gathers the string keys used to look up localized texts for the training alert, the satisfaction
 * questionnaire, the rating popup and HTTP error dialogs. The values are lookup names, not the
 * texts shown to users.
 */
namespace Component.Telecare.DailySatisfaction
{
    /// <summary>
    /// Only static members are declared, so an instance would carry no data. Members are read as
    /// LocalizationKeys.Name.
    /// </summary>
    public class LocalizationKeys
    {
        public static readonly string BrandName = "BrandName";
        public static readonly string TrainingViewDailySatisfactionAlertText = "TrainingView_DailySatisfactionAlertText";
        /// <summary>
        /// Questionnaire and rating keys follow an Area_Purpose pattern, and the values keep
        /// underscores that the member names drop.
        /// </summary>
        public static readonly string DailySatisfactionQuestionnaireSubmittingRatingText = "DailySatisfactionQuestionnaire_SubmittingRatingText";
        public static readonly string DailySatisfactionRatingDialogMessage = "DailySatisfactionRating_DialogMessage";
        public static readonly string DailySatisfactionRatingThankYouNote = "DailySatisfactionRating_ThankYouNote";
        public static readonly string DailySatisfactionRatingDialogTitle = "DailySatisfactionRating_DialogTitle";
        /// <summary>
        /// HTTP error keys come in Title and Message pairs, one pair per error kind, named
        /// HttpErrorMessages_Kind_Title or HttpErrorMessages_Kind_Message.
        /// </summary>
        public static readonly string HttpErrorMessagesUnauthorizedRequestMessage = "HttpErrorMessages_UnauthorizedRequest_Message";
        public static readonly string HttpErrorMessagesBadRequestMessage = "HttpErrorMessages_BadRequest_Message";
        public static readonly string HttpErrorMessagesBadRequestTitle = "HttpErrorMessages_BadRequest_Title";
        public static readonly string HttpErrorMessagesUnauthorizedRequestTitle = "HttpErrorMessages_UnauthorizedRequest_Title";
        /// <summary>
        /// Next and Finish button titles are separate keys, so each button label can be translated
        /// on its own.
        /// </summary>
        public static readonly string DailySatisfactionQuestionnaireNextButtonTitle = "DailySatisfactionQuestionnaireNextButton_Title";
        public static readonly string DailySatisfactionQuestionnaireFinishButtonTitle = "DailySatisfactionQuestionnaireFinishButton_Title";
        public static readonly string SettingsPageTitle = "SettingsPage_Title";

        /// <summary>
        /// These three are get-only auto-properties rather than readonly fields. Code reads them
        /// the same way, but reflection that lists fields will not see them.
        /// </summary>
        public static string RatingPopupTitleText { get; } = "Rating_Popup_TitleText";
        public static string RateLater { get; } = "UserRating_RateLater";
        public static string RatingPopupToastMessage { get; } = "Rating_Popup_Toast_Message";
        public static readonly string HttpErrorMessagesInternalServerErrorMessage = "HttpErrorMessages_InternalServerError_Message";
        public static readonly string HttpErrorMessagesInternalServerErrorTitle = "HttpErrorMessages_InternalServerError_Title";
        public static readonly string HttpErrorMessagesHttpRequestErrorMessage = "HttpErrorMessages_HttpRequestError_Message";
        public static readonly string HttpErrorMessagesHttpRequestErrorTitle = "HttpErrorMessages_HttpRequestError_Title";
        /// <summary>
        /// The no-internet pair completes the HTTP error set begun above, again as one message key
        /// and one title key.
        /// </summary>
        public static readonly string HttpErrorMessagesShowNoInternetConnectionMessage = "HttpErrorMessages_ShowNoInternetConnection_Message";
        public static readonly string HttpErrorMessagesShowNoInternetConnectionTitle = "HttpErrorMessages_ShowNoInternetConnection_Title";
    }
}
