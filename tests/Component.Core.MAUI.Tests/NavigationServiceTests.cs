using System.Windows.Input;
using Component.Contracts;
using Component.Contracts.Exceptions;
using Component.Contracts.Models;
using Component.Core.MAUI.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace Component.Core.MAUI.Tests;

public class NavigationServiceTests
{
    private readonly List<string> _hooks = new();
    private readonly NavigationService _navigation;

    public NavigationServiceTests()
    {
        new TestApplication().MainPage = new NavigationPage();
        var repository = new ViewRepository(new ServiceCollection().AddSingleton(_hooks).BuildServiceProvider());
        repository.Register<HomePage, HookRecorderFactory>("/home");
        repository.Register<DetailPage, HookRecorderFactory>("/detail");
        repository.Register<SettingsPage, BackButtonAwareFactory>("/settings");
        _navigation = new NavigationService(repository, NullLogger<NavigationService>.Instance);
    }

    private IReadOnlyList<Page> Stack => ((NavigationPage)Application.Current.MainPage).Navigation.NavigationStack;

    private string[] StackTypes => Stack.Select(page => page.GetType().Name).ToArray();

    [Fact]
    public async Task NavigatesByPathAndCallsHooksInOrder()
    {
        await _navigation.SetRootView("/home");
        await _navigation.NavigateAsync("/detail");
        Assert.Equal(new[] { "/home:NavigatingTo", "/home:NavigatedTo", "/home:NavigatingFrom", "/detail:NavigatingTo", "/home:NavigatedFrom", "/detail:NavigatedTo" }, _hooks);

        await _navigation.NavigateAsync("/settings");
        Assert.True(await _navigation.IsPageOnNavigationStack("/settings"));
        await _navigation.GoBackAsync();
        Assert.Equal(new[] { "HomePage", "DetailPage" }, StackTypes);

        await _navigation.NavigateAsync("/settings");
        await _navigation.GoBackToPageAsync("/home");
        Assert.Equal(new[] { "HomePage" }, StackTypes);

        await _navigation.NavigateAsync("/detail");
        await _navigation.NavigateAsync("/settings");
        await _navigation.PopToRootAsync();
        Assert.Equal(new[] { "HomePage" }, StackTypes);
        Assert.False(await _navigation.IsPageOnNavigationStack("/detail"));
    }

    [Fact]
    public async Task IgnoresTheShownPageAndRefusesToGoBackToAPageNotOnTheStack()
    {
        await _navigation.SetRootView("/home");
        await _navigation.NavigateAsync("/home");
        await _navigation.GoBackAsync();

        Assert.Equal(new[] { "HomePage" }, StackTypes);
        await Assert.ThrowsAsync<NavigationException>(() => _navigation.GoBackToPageAsync("/detail"));
    }

    [Fact]
    public async Task OnlyTheTopPageKeepsItsBackButtonHandling()
    {
        await _navigation.SetRootView("/settings");
        var settings = Stack[0];
        Shell.GetBackButtonBehavior(settings).Command.Execute(null);
        await _navigation.NavigateAsync("/detail");

        Assert.Equal(new[] { "Back" }, ((BackButtonAware)settings.BindingContext).Log);
        Assert.Empty(settings.Behaviors);
    }

    public class HomePage : ContentPage;

    public class DetailPage : ContentPage;

    public class SettingsPage : ContentPage;

    public class HookRecorderFactory(List<string> hooks) : IViewModelFactory
    {
        public Task<object> CreateViewModel(string viewPath) => Task.FromResult<object>(new HookRecorder(viewPath, hooks));
    }

    public class BackButtonAwareFactory : IViewModelFactory
    {
        public Task<object> CreateViewModel(string viewPath) => Task.FromResult<object>(new BackButtonAware());
    }

    public class HookRecorder(string path, List<string> hooks) : INavigableTo, INavigableFrom
    {
        public Task OnNavigatingTo(INavigationParameters parameters) => Record();

        public Task OnNavigatedTo(INavigationParameters parameters) => Record();

        public Task OnNavigatingFrom(INavigationParameters parameters) => Record();

        public Task OnNavigatedFrom(INavigationParameters parameters) => Record();

        private Task Record([System.Runtime.CompilerServices.CallerMemberName] string hook = null)
        {
            hooks.Add($"{path}:{hook[2..]}");
            return Task.CompletedTask;
        }
    }

    public class BackButtonAware : IBackButtonAware
    {
        public List<string> Log { get; } = new();

        public ICommand BackCommand => new Command(() => Log.Add("Back"));
    }
}
