using Component.Contracts;
using Component.DigitalAssistant.Abstractions.Interfaces;
using Component.DigitalAssistant.Configuration;
using NavigationParameters = Component.DigitalAssistant.Models.NavigationParameters;

namespace DRALADEX.Core.Services;

/// <summary>
/// Opens the digital assistant's pages: its chat, its introduction, and its chat from one of its
/// local notifications.
/// </summary>
public class DigitalAssistantNavigator : IDigitalAssistantNavigator, IDigitalAssistantHelper
{
    private const string SourceParameterKey = "source";
    private const string NotificationSource = "notification";
    private const string ReturningDataParameterKey = "returningData";

    private readonly INavigationService _navigationService;

    /// <summary>
    /// Creates the navigator.
    /// </summary>
    public DigitalAssistantNavigator(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    /// <summary>
    /// Opens the assistant's chat page; with <paramref name="isDigitalAssistant"/> false its
    /// introduction (onboarding) page.
    /// </summary>
    public Task NavigateToDigitalAssistant(bool isDigitalAssistant)
    {
        return _navigationService.NavigateAsync(isDigitalAssistant
            ? DigitalAssistantNavigationPaths.DA_PAGE
            : DigitalAssistantNavigationPaths.DA_ONBOARDING_PAGE);
    }

    /// <summary>
    /// Opens the assistant's chat for a tapped local notification, handing it the notification's
    /// returning data; a chat already on the navigation stack is brought back instead of opened
    /// again.
    /// </summary>
    public async Task NavigateToDigitalAssistantFromNotification(string returningData)
    {
        var parameters = new NavigationParameters
        {
            { SourceParameterKey, NotificationSource },
            { ReturningDataParameterKey, returningData }
        };

        if (await _navigationService.IsPageOnNavigationStack(DigitalAssistantNavigationPaths.DA_PAGE))
        {
            await _navigationService.GoBackToPageAsync(DigitalAssistantNavigationPaths.DA_PAGE, parameters);
        }
        else
        {
            await _navigationService.NavigateAsync(DigitalAssistantNavigationPaths.DA_PAGE, parameters);
        }
    }
}
