// The example host: plays the phone's platform for the app on this machine. It hands the app the
// platform's services, creates the application class as the platform does, shows the app's window
// and prints each page as it is shown; each line of its input is a route path it navigates to, as a
// user's tap would, until the input ends.
using System.Reflection;
using Component.Contracts;
using Component.Permission.Abstractions;
using Component.Permission.Maui;
using DRALADEX.Maui;
using DRALADEX.Maui.Components;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using RENBEVIA.Foundation.Locator.Basic;

var dataDirectory = Environment.GetEnvironmentVariable("DRALADEX_DATA") ?? Path.Combine(Path.GetTempPath(), "draladex-host");
Directory.CreateDirectory(dataDirectory);

var mainThread = new HostMainThread();
DispatcherProvider.SetCurrent(new HostDispatcher(mainThread));
var appInfo = new HostAppInfo { PackageName = "com.privatelabel.app", Name = "DRALADEX" };
ComponentsStartup.RegisterNativeServices = services =>
{
    services.AddSingleton<IFileSystem>(new HostFileSystem(dataDirectory, AppContext.BaseDirectory));
    services.AddSingleton<IAppInfo>(appInfo);
    services.AddSingleton<IPreferences>(new HostPreferences());
    services.AddSingleton<ISecureStorage>(new HostSecureStorage());
    services.AddSingleton<IVersionTracking>(new HostVersionTracking(appInfo));
    services.AddSingleton<IDeviceInfo>(new HostDeviceInfo());
    services.AddSingleton<IPermissions>(new HostPermissions(mainThread));
    services.AddSingleton<IMainThread>(mainThread);
    services.AddSingleton<IConnectivity>(new HostConnectivity());
};

string shown = null;
await mainThread.InvokeOnMainThreadAsync(() =>
{
    var application = new RTApplication();
    var mauiApp = application.CreateMauiApp();
    var app = (App)mauiApp.Services.GetRequiredService<IApplication>();
    var window = ((IApplication)app).CreateWindow(null);
    ((IWindow)window).Created();
});

while (true)
{
    await PrintShownPageAsync();
    var line = await Task.Run(Console.ReadLine);
    if (line == null)
    {
        break;
    }

    if (string.IsNullOrWhiteSpace(line))
    {
        continue;
    }

    await mainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().NavigateAsync(line.Trim()));
}

await PrintShownPageAsync();
return 0;

async Task PrintShownPageAsync()
{
    for (var i = 0; i < 20; i++)
    {
        await Task.Delay(100);
        var page = await mainThread.InvokeOnMainThreadAsync(ShownPage);
        var description = page == null ? null : $"{page.GetType().FullName} {PathOf(page.GetType())}";
        if (description != null && description != shown)
        {
            shown = description;
            Console.WriteLine($"page: {description}");
        }
    }
}

static Page ShownPage()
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
}

static string PathOf(Type pageType)
{
    var repository = BasicLocator.CurrentBasic.Resolve<IViewRepository>();
    var views = repository.GetType().GetField("_views", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(repository) as System.Collections.IDictionary;
    if (views == null)
    {
        return string.Empty;
    }

    foreach (System.Collections.DictionaryEntry entry in views)
    {
        if (entry.Value is ValueTuple<Type, Type> view && view.Item1 == pageType)
        {
            return (string)entry.Key;
        }
    }

    return string.Empty;
}
