/*
 * Decides what the app does with a push, either when it arrives or when the handler is given the
 * Intent of an opened notification. Both entry points feed ProcessPush with a flag that tells them
 * apart. Arrivals trigger push-service work, responses navigate to the matching page, and types
 * without their own branch are passed to the push notification service as PushNotificationData.
 * Nothing happens during a video call or when the payload is empty, and exceptions raised while
 * dispatching are logged instead of propagating.
 */
using Android.Content;
using Component.Contracts;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.Chat;
using Component.Telecare.Lessons;
using DRALADEX.Core.Models;
using DRALADEX.Core.Services.Backend;
using VideoCall.Core.Models;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.TaskExtension;
using Component.AudioVideoCall.Droid.Views;

namespace DRALADEX.Maui.Services.PushNotification;

internal class PushNotificationHandler
{
    private const string LogTag = "Handle Push Notification : Droid : ";
    private readonly IPushNotificationService _pushNotificationService;
    private readonly INavigationService _navigationService;
    private readonly INavigationActionService _navigationActionService;

    public PushNotificationHandler(IPushNotificationService pushNotificationService, INavigationService navigationService, INavigationActionService navigationActionService)
    {
        _pushNotificationService = pushNotificationService;
        _navigationService = navigationService;
        _navigationActionService = navigationActionService;
    }

    internal void HandleRemotePush(PushNotificationType pushNotificationType, string payload)
    {
        // Arrivals are marked as not being a response, so the branches below run service handling
        // instead of navigation.
        ProcessPush(pushNotificationType, payload, false);
    }

    internal void HandleRemotePushResponse(Intent pushNotificationIntent)
    {
        var pushNotificationType = RetrievePushNotificationType(pushNotificationIntent);
        var pushPayload = RetrievePushPayload(pushNotificationIntent);
        ProcessPush(pushNotificationType, pushPayload, true);
    }

    private void ProcessPush(PushNotificationType pushNotificationType, string pushPayload, bool isPushNotificationResponse)
    {
        try
        {
            // Every push is dropped while a video call is running, including those that would
            // reach the default branch.
            if (VideoCallActivity.IsRunning)
            {
                return;
            }

            // RetrievePushPayload returns null for a missing or empty extra, so such intents stop
            // here whatever their type.
            if (string.IsNullOrEmpty(pushPayload))
            {
                return;
            }

            switch (pushNotificationType)
            {
                // VoIP pushes are only logged; nothing is dispatched for them here.
                case PushNotificationType.Voip:
                    Log.Message("Received VoIP push");
                    break;
                case PushNotificationType.Lessons:
                    if (isPushNotificationResponse)
                    {
                        _navigationService.NavigateAsync(Component.Telecare.Lessons.NavigationPaths.HearingLessons).AsFireAndForget();
                    }
                    else
                    {
                        _pushNotificationService.HandleLessonRestart().AsFireAndForget();
                    }
                    break;
                case PushNotificationType.ChatMessage:
                    if (isPushNotificationResponse)
                    {
                        _navigationService.NavigateAsync(Component.Telecare.Chat.NavigationPaths.AudiologistView).AsFireAndForget();
                    }
                    else
                    {
                        _pushNotificationService.HandleChatMessageReceived().AsFireAndForget();
                    }
                    break;
                // An arriving async remote-fitting push needs no work from this handler; only
                // opening the notification navigates to the fitting page.
                case PushNotificationType.AsyncRemoteFitting:
                    if (isPushNotificationResponse)
                    {
                        _navigationActionService.NavigateToFittingPageAsync(NavigationSource.Notification).AsFireAndForget();
                    }
                    break;
                default:
                    // This branch covers RemoteFitting, Unknown and every other unlisted type; the
                    // response flag travels inside the data.
                    _pushNotificationService.NotifyReceivedPushNotification(new PushNotificationData(pushNotificationType, pushPayload, isPushNotificationResponse));
                    break;
            }
        }
        catch (System.Exception exception)
        {
            Log.Message($"{LogTag}{exception.Message}{exception.StackTrace}");
        }
    }

    private static PushNotificationType RetrievePushNotificationType(Intent pushNotificationIntent)
    {
        var stringNotificationType = pushNotificationIntent.GetStringExtra(NotificationPayload.PushNotificationTypeKey);
        // Enum.TryParse is case-sensitive here. "ChatMessage" parses, while "chatmessage" or a
        // missing extra (null) gives Unknown. A numeric string such as "42" also parses, even when
        // no member has that value.
        if (!Enum.TryParse(stringNotificationType, out PushNotificationType receivedNotificationType))
        {
            Log.Message($"{LogTag}Invalid push notification with invalid receivedNotificationType");
            return PushNotificationType.Unknown;
        }

        return receivedNotificationType;
    }

    private string RetrievePushPayload(Intent pushNotificationIntent)
    {
        var pushPayload = pushNotificationIntent.GetStringExtra(NotificationPayload.PayloadKey);
        if (string.IsNullOrEmpty(pushPayload))
        {
            Log.Message($"{LogTag}Notification payload string is null");
            return null;
        }

        Log.Message(LogTag + "Push Notification Payload : " + pushPayload);
        return pushPayload;
    }
}
