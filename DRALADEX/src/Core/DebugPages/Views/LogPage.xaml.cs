using DRALADEX.Core.DebugPages.ViewModels;

using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Xaml;
using MemberNotNullAttribute=System.Diagnostics.CodeAnalysis.MemberNotNullAttribute;

namespace DRALADEX.Core.DebugPages.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LogPage : ContentPage
{
    /// <summary>
    /// Takes the view model from the caller, so whatever injects this page decides which
    /// LogViewModel and entries it shows.
    /// </summary>
    public LogPage(LogViewModel logViewModel)
    {
        BindingContext = logViewModel;
        InitializeComponent();
        // Unsubscribing first keeps a single handler attached.
        LogList.ItemSelected -= LogListOnItemSelected;    // prevent item got selected. There is no multi-selection
        LogList.ItemSelected += LogListOnItemSelected;    // prevent item got selected. There is no multi-selection
    }

    
    /// <summary>
    /// Clears every selection at once, so list rows never stay highlighted.
    /// </summary>
    static void LogListOnItemSelected(object sender, SelectedItemChangedEventArgs selectedItemChangedEventArgs)
    {
        ((ListView)sender).SelectedItem = null;
    }
}
