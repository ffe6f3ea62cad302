using Component.Telecare.Connection;
using Component.Telecare.Connection.MAUI.Views;
using Component.Telecare.Connection.ViewModels;

namespace DRALADEX.Maui.Tests;

[Collection(nameof(StartedApp))]
public class TelecareConnectionTests(StartedApp app)
{
    [Fact]
    public async Task Explore()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(NavigationPaths.TelecareSetupPage);
        var setup = (TelecareSetupViewModel)(await app.WaitForPageAsync<TelecareSetupPage>()).BindingContext;
        var run = app.Platform.MainThread.InvokeOnMainThreadAsync(() => setup.SetupTelecareConnectionCommand.ExecuteAsync(null));
        for (var i = 0; i < 15; i++)
        {
            await Task.Delay(200);
            var page = await app.Platform.ShownPageAsync();
            Console.WriteLine($"shown: {page?.GetType().FullName} ctx={page?.BindingContext?.GetType().FullName} done={run.IsCompleted} {run.Exception}");
        }
    }
}
