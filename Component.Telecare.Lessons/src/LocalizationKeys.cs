/*
 * Maps readable static fields to the string identifiers used to look up localized text for the
 * lessons screens, their tabs and their HTTP error dialogs. Each value is the field name split
 * into underscore-separated segments: a group prefix such as HearingLessons or HttpErrorMessages,
 * then the topic, then an optional part such as Message or Title. Every key is a static field, so
 * lookups never need an instance.
 */
namespace Component.Telecare.Lessons;

public class LocalizationKeys
{
    /// <summary>
    /// Instances carry no state, because all members are static.
    /// </summary>
    public LocalizationKeys() { }
    
    public static readonly string HearingLessonsGetLessonsAlert = "HearingLessons_Get_Lessons_Alert";
    
    public static readonly string HearingLessonsWelcomeProgress = "HearingLessons_Welcome_Progress";
    
    public static readonly string HearingLessonsWelcomeSpirit = "HearingLessons_Welcome_Spirit";
    
    public static readonly string HearingLessonsTeleCareLessonsDisabledMessage = "HearingLessons_TeleCare_Lessons_Disabled_Message";
    
    /// <summary>
    /// The HttpErrorMessages keys come in Message and Title pairs, one pair for each error kind, so
    /// a dialog can fetch both texts for the same error.
    /// </summary>
    public static readonly string HttpErrorMessagesUnauthorizedRequestMessage = "HttpErrorMessages_UnauthorizedRequest_Message";
    
    public static readonly string HttpErrorMessagesUnauthorizedRequestTitle = "HttpErrorMessages_UnauthorizedRequest_Title";
    
    public static readonly string HttpErrorMessagesBadRequestMessage = "HttpErrorMessages_BadRequest_Message";
    
    public static readonly string HttpErrorMessagesBadRequestTitle = "HttpErrorMessages_BadRequest_Title";
    
    public static readonly string HttpErrorMessagesInternalServerErrorMessage = "HttpErrorMessages_InternalServerError_Message";
    
    public static readonly string HearingLessonsRatingSavingAlert = "HearingLessons_Rating_Saving_Alert";
    
    public static readonly string HttpErrorMessagesInternalServerErrorTitle = "HttpErrorMessages_InternalServerError_Title";
    
    public static readonly string HearingLessonsSoundIssue = "HearingLessons_Sound_Issue";
    
    public static readonly string HttpErrorMessagesShowNoInternetConnectionMessage = "HttpErrorMessages_ShowNoInternetConnection_Message";

    public static readonly string HttpErrorMessagesShowNoInternetConnectionTitle = "HttpErrorMessages_ShowNoInternetConnection_Title";

    public static readonly string HttpErrorMessagesHttpRequestErrorMessage = "HttpErrorMessages_HttpRequestError_Message";

    public static readonly string HttpErrorMessagesHttpRequestErrorTitle = "HttpErrorMessages_HttpRequestError_Title";

    /// <summary>
    /// The four tab keys that follow name the Group, OneToOne, Surrounding and Lifestyle tabs.
    /// </summary>
    public static readonly string HearingLessonsTitle = "HearingLessons_Title";
    
    public static readonly string HearingLessonsTabGroup = "HearingLessons_Tab_Group";
    
    public static readonly string HearingLessonsTabOneToOne = "HearingLessons_Tab_OneToOne";
    
    public static readonly string HearingLessonsTabSurrounding = "HearingLessons_Tab_Surrounding";
    
    public static readonly string HearingLessonsTabLifestyle = "HearingLessons_Tab_Lifestyle";
    
}
