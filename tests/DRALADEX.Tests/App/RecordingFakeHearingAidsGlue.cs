using DRALADEX.Core.DebugPages.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Tests.App;

/// <summary>
/// The app's glue to the fakes: records notifications and set-up navigations; the default brand is given.
/// </summary>
internal sealed class RecordingFakeHearingAidsGlue : IFakeHearingAidsGlue
{
    public Brand DefaultBrand { get; set; } = Brand.QuabetixNeckbandMatrix;

    public List<(string Title, string Message)> Notifications { get; } = new();

    public int SetupNavigations { get; private set; }

    public Task NavigateToSetupScreen()
    {
        SetupNavigations++;
        return Task.CompletedTask;
    }

    public Task ShowNotification(string title, string message)
    {
        Notifications.Add((title, message));
        return Task.CompletedTask;
    }

    public Task<Brand> FindDefaultHaBrand() => Task.FromResult(DefaultBrand);

    public Task ConfigureSimulation() => Task.CompletedTask;
}
