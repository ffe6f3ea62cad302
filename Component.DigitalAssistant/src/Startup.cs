using Component.Contracts.Models;
using Component.DigitalAssistant.Abstractions.Interfaces;
using Component.DigitalAssistant.Chat.MenuEntries;
using Component.DigitalAssistant.Facade;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.NodeProcessor;
using Component.DigitalAssistant.Services;
using Component.DigitalAssistant.ViewModel;
using Component.DigitalAssistant.ViewModel.BriviviaAssistant;
using Component.DigitalAssistant.ViewModel.EvvidorAssist;
using Component.DigitalAssistant.Wrapper.Adapter;
using Component.DigitalAssistant.Wrapper.PayloadProcessing;
using Microsoft.Extensions.DependencyInjection;

namespace Component.DigitalAssistant;

/// <summary>
/// Registers the digital assistant's own services: the facade and the dialog engine behind it, the
/// chat's view models and the component state handler. The app supplies the chat content handler
/// of its brand and the host's and backends' services the assistant uses.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Adds the assistant's services as singletons. The chat's view handler is the view model of the
    /// app record <paramref name="appRecord"/> gives when the chat is first built: Evvidor's
    /// assistant (the wizard) for Evvidor, the digital assistant for the other brands.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services, Func<IServiceProvider, AppRecord> appRecord)
    {
        services.AddSingleton<IChatFacade, ChatFacade>();
        services.AddSingleton<IHearingSystemAdapter, HearingSystemAdapter>();
        services.AddSingleton<PayloadProcessor>();
        services.AddSingleton<DigitalAssistantChatContext>();
        services.AddSingleton<IDigitalAssistantNodeProcessorFactory, DigitalAssistantNodeProcessorFactory>();
        services.AddSingleton<IDigitalAssistantUsageTracker, DigitalAssistantUsageTracker>();
        services.AddSingleton<IChatSessionService, ChatSessionService>();
        services.AddSingleton<MenuEntryFactory>();
        services.AddSingleton<IMenuItemCreator, MenuItemCreator>();
        services.AddSingleton<IDigitalAssistantFacade, DigitalAssistantFacade>();
        services.AddSingleton<Func<IDigitalAssistantFacade>>(sp => () => sp.GetRequiredService<IDigitalAssistantFacade>());
        services.AddSingleton<IDigitalAssistantComponentStateHandler, DigitalAssistantComponentStateHandler>();
        services.AddSingleton<DigitalAssistantGetContextInformationViewModel>();

        services.AddSingleton<DigitalAssistantViewModel>();
        services.AddSingleton<EvvidorAssistantViewModel>();
        services.AddSingleton<IChatViewHandler>(sp => appRecord(sp) == AppRecord.Evvidor
            ? sp.GetRequiredService<EvvidorAssistantViewModel>()
            : sp.GetRequiredService<DigitalAssistantViewModel>());
    }
}
