using System.ComponentModel;
using Component.Contracts;
using DRALADEX.Core.DebugPages.Models;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.DebugPages;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Tests.App;
using Microsoft.Maui.Controls;

namespace DRALADEX.Tests;

public class DebugMenuTests
{
    [Fact]
    public async Task DebugPages_AreRegisteredAndRouted_WithTheirViewModels()
    {
        using var app = new DebugPagesApp();
        await app.ConnectAsync();
        var views = app.Resolve<IViewRepository>();

        var fakes = await views.Retrieve<ContentPage>(DraladexViewPaths.FakeHearingAidsPage);

        Assert.IsType<FakeHearingAidsViewModel>(Assert.IsType<FakeHearingAidsPage>(fakes).BindingContext);
        Assert.IsType<LogViewModel>(app.Resolve<LogPage>().BindingContext);
    }

    [Fact]
    public void DebugViewItemService_KeepsTheFirstItemOfATitle_AndHidesRiskRelevantItemsUnlessAsked()
    {
        var service = new DebugViewItemService();
        var first = DebugViewItem.From("Logs", () => Task.CompletedTask);
        service.RegisterDebugViewItem(first);
        service.RegisterDebugViewItem(DebugViewItem.From("Logs", () => Task.CompletedTask));
        service.RegisterDebugViewItem(DebugViewItem.From("Crash", true, () => Task.CompletedTask));

        Assert.Same(first, Assert.Single(service.Options));
        service.ShowRiskRelevantDebugViewItems = true;
        Assert.Equal(new[] { "Logs", "Crash" }, service.Options.Select(item => item.Title));
    }

    [Fact]
    public void DebugViewModel_SelectingAnItem_OpensItAndClearsTheSelection()
    {
        var service = new DebugViewItemService();
        var opened = 0;
        service.RegisterDebugViewItem(DebugViewItem.From("Logs", () => { opened++; return Task.CompletedTask; }));
        var viewModel = new DebugViewModel(service);
        var changes = new List<string>();
        ((INotifyPropertyChanged)viewModel).PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        viewModel.SelectedOption = viewModel.Options[0];
        viewModel.SelectedOption = viewModel.Options[0];

        Assert.Equal(2, opened);
        Assert.Null(viewModel.SelectedOption);
        Assert.Equal(new[] { nameof(DebugViewModel.SelectedOption), nameof(DebugViewModel.SelectedOption) }, changes);
    }
}
