using Android.Content;
using DRALADEX.Maui.Components;

namespace DRALADEX.Maui;

/// <summary>
/// The app's application class: the platform creates it first, and it builds the app's container
/// through the Bootstrapper before the MAUI app.
/// </summary>
public class RTApplication : global::Android.App.Application
{
    public RTApplication()
    {
        AppInstance = this;
        AppContext = this;
    }

    /// <summary>
    /// The running application.
    /// </summary>
    public static global::Android.App.Application AppInstance { get; private set; }

    /// <summary>
    /// The running application's context.
    /// </summary>
    public static Context AppContext { get; private set; }

    /// <summary>
    /// Builds the app's container with the components' registrations first, so the app's own
    /// registrations replace theirs, then the switches' styling and the MAUI app.
    /// </summary>
    public MauiApp CreateMauiApp()
    {
        var components = MauiApp.CreateBuilder().ConfigureComponentsServices();
        var bootstrapper = new Bootstrapper();
        bootstrapper.Init();
        bootstrapper.Run(components.Services);
        CustomSwitchHandlersMappers.Init();
        return MauiProgram.CreateMauiApp();
    }
}
