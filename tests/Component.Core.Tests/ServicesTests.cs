using Color = System.Drawing.Color;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.Contracts;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Core.Tests;

[Collection(nameof(StartedApp))]
public class ServicesTests(StartedApp app)
{
    [Fact]
    public async Task ColorRepository_ReadsASetColourWithAFreshKey_AndTheDefaultOtherwise()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var repository = BasicLocator.CurrentBasic.Resolve<IColorRepository>();
        await repository.Set(new ColorKey("Consent", "Accent", Color.Black), Color.Red);

        Assert.Equal(Color.Red, await repository.Retrieve(new ColorKey("Consent", "Accent", Color.Black)));
        Assert.Equal(Color.Blue, await repository.Retrieve(new ColorKey("Consent", "Text", Color.Blue)));
    }

    [Fact]
    public void NavigationParameters_KeepTheFirstValueAndTypedLookups()
    {
        var parameters = new NavigationParameters();

        Assert.True(parameters.Add("id", 5));
        Assert.False(parameters.Add("id", 6));
        Assert.Equal(5, parameters.GetValue<int>("id"));
        Assert.Null(parameters.GetValue<string>("id"));
        Assert.False(parameters.TryGetValue<string>("id", out _));
        Assert.True(parameters.TryGetValue<int>("id", out var id) && id == 5);
        Assert.Equal(new[] { "id" }, parameters.Keys);
    }
}
