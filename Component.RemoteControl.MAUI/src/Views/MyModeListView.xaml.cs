using Component.RemoteControl.Models;
using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

/// <summary>
/// The list of the temporary listening modes; a tapped mode becomes the chosen one.
/// </summary>
public partial class MyModeListView : ContentPage
{
    public MyModeListView()
    {
        BindingContext = Startup.ServiceProvider.GetService<MyModeListViewModel>();
        InitializeComponent();
    }

    private void ModeSelected(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.FirstOrDefault() is not MyModeListModel mode)
        {
            return;
        }

        var viewModel = (MyModeListViewModel)BindingContext;
        viewModel.SelectedMode = mode;
        viewModel.SetMyModeCommand.Execute(null);
    }
}
