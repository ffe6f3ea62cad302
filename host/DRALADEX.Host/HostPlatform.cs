using System.Reflection;
using Component.Contracts;
using Component.Permission.Abstractions;
using Component.Permission.Maui;
using DRALADEX.Maui;
using DRALADEX.Maui.Components;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Accessibility;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Host;

/// <summary>
/// Plays the phone's platform for the app: its main thread and dispatcher, its services, the
/// application class it creates and the window it shows.
/// </summary>
public sealed class HostPlatform
{
    private HostPlatform(HostMainThread mainThread, MainActivity activity)
    {
        MainThread = mainThread;
        Activity = activity;
    }

    /// <summary>
    /// The environment variable with the backend stand-in's address (e.g. http://127.0.0.1:5080); when
    /// it is set, the app's HTTP clients (the container's message handler and client factory) send to the
    /// stand-in instead of the product's servers.
    /// </summary>
    public const string BackendSetting = "DRALADEX_BACKEND";

    /// <summary>
    /// The thread the app's UI runs on.
    /// </summary>
    public HostMainThread MainThread { get; }

    /// <summary>
    /// The app's activity, to which the platform hands notification taps, links and the answers of system dialogs.
    /// </summary>
    public MainActivity Activity { get; }

    /// <summary>
    /// Starts the app with its data in the folder: the application class builds the container and the
    /// MAUI app, the app's activity and window are created. An exception that escapes the main thread's work
    /// goes to the app's handlers of unhandled exceptions; where the phone would end the app, the host
    /// writes it out and goes on.
    /// </summary>
    public static async Task<HostPlatform> StartAsync(string dataDirectory)
    {
        Directory.CreateDirectory(dataDirectory);
        var mainThread = new HostMainThread(exception => Task.Run(() =>
        {
            if (!Android.Runtime.AndroidEnvironment.RaiseUnhandledException(exception))
            {
                Console.Error.WriteLine($"crash: {exception}");
            }
        }));
        DispatcherProvider.SetCurrent(new HostDispatcher(mainThread));
        DependencyService.RegisterSingleton<Microsoft.Maui.Controls.Internals.IFontNamedSizeService>(new HostFontNamedSizeService());
        var appInfo = new HostAppInfo { PackageName = "com.privatelabel.app", Name = "DRALADEX" };
        var backend = System.Environment.GetEnvironmentVariable(BackendSetting);
        var backendHandler = string.IsNullOrEmpty(backend) ? null : new BackendRedirectHandler(new Uri(backend));
        ComponentsStartup.RegisterNativeServices = services =>
        {
            services.AddSingleton<IFileSystem>(new HostFileSystem(dataDirectory, AppContext.BaseDirectory));
            services.AddSingleton<IAppInfo>(appInfo);
            services.AddSingleton<IPreferences>(new HostPreferences(Path.Combine(dataDirectory, "preferences.json")));
            services.AddSingleton<ISecureStorage>(new HostSecureStorage(Path.Combine(dataDirectory, "securestorage.json")));
            services.AddSingleton<IVersionTracking>(new HostVersionTracking(appInfo));
            services.AddSingleton<IDeviceInfo>(new HostDeviceInfo());
            services.AddSingleton<IDeviceDisplay>(new HostDeviceDisplay());
            services.AddSingleton<IPermissions>(new HostPermissions(mainThread));
            services.AddSingleton<IMainThread>(mainThread);
            services.AddSingleton<IConnectivity>(new HostConnectivity());
            services.AddSingleton<ILauncher>(new HostLauncher());
            services.AddSingleton<IShare>(new HostShare());
            services.AddSingleton<ISemanticScreenReader>(new HostSemanticScreenReader());
            if (backendHandler != null)
            {
                services.AddSingleton<IHttpClientFactory>(new BackendHttpClientFactory(backendHandler));
            }
        };

        var activity = await mainThread.InvokeOnMainThreadAsync(() =>
        {
            var application = new RTApplication { PackageName = appInfo.PackageName };
            Android.App.Application.Context = application;
            var mauiApp = application.CreateMauiApp();
            var mainActivity = new MainActivity();
            mainActivity.OnCreate(null);
            var app = (App)mauiApp.Services.GetRequiredService<IApplication>();
            var window = ((IApplication)app).CreateWindow(null);
            ((IWindow)window).Created();
            HostAlerts.Attach((Window)window);
            return mainActivity;
        });
        return new HostPlatform(mainThread, activity);
    }

    /// <summary>
    /// Navigates to the route path, as a user's tap would.
    /// </summary>
    public Task NavigateAsync(string path) =>
        MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().NavigateAsync(path));

    /// <summary>
    /// Taps the notification, as a user would: the intent goes to the app's activity when it names that
    /// one, else the activity it names is created with it.
    /// </summary>
    public Task TapAsync(Android.App.Notification notification) => MainThread.InvokeOnMainThreadAsync(() =>
    {
        var intent = notification.ContentIntent.Intent;
        if (intent.ComponentType == typeof(MainActivity))
        {
            Activity.DeliverNewIntent(intent);
        }
        else
        {
            ((Android.App.Activity)Activator.CreateInstance(intent.ComponentType)).Create(intent);
        }
    });

    /// <summary>
    /// The page the user sees: the top of the modal stack, else of the navigation stack in the drawer.
    /// </summary>
    public Task<Page> ShownPageAsync() => MainThread.InvokeOnMainThreadAsync(() =>
    {
        var root = Application.Current?.Windows.FirstOrDefault()?.Page;
        if (root is FlyoutPage flyoutPage)
        {
            root = flyoutPage.Detail;
        }

        if (root?.Navigation.ModalStack.Count > 0)
        {
            return root.Navigation.ModalStack[^1];
        }

        return root is NavigationPage navigationPage ? navigationPage.CurrentPage : root;
    });

    /// <summary>
    /// The route path the page type is registered under, or an empty text.
    /// </summary>
    public static string PathOf(Type pageType)
    {
        var repository = BasicLocator.CurrentBasic.Resolve<IViewRepository>();
        var views = repository.GetType().GetField("_views", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(repository) as System.Collections.IDictionary;
        foreach (System.Collections.DictionaryEntry entry in views ?? new Dictionary<string, object>())
        {
            if (entry.Value is ValueTuple<Type, Type> view && view.Item1 == pageType)
            {
                return (string)entry.Key;
            }
        }

        return string.Empty;
    }
}
