/*
 * Shows a MAUI page whose XAML-built content binds to the DebugViewModel passed into the
 * constructor.
 */
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Xaml;
using DRALADEX.Core.DebugPages.Controls;
using DRALADEX.Core.DebugPages.Models;
using DRALADEX.Core.DebugPages.ViewModels;
using Microsoft.Maui.Graphics;

namespace DRALADEX.Core.DebugPages.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DebugPage : ContentPage
{
	public DebugPage(DebugViewModel debugViewModel)
	{
		// Because this is set before InitializeComponent, each XAML-created element inherits the
		// view model as it is added.
		BindingContext = debugViewModel;
		InitializeComponent();
	}
}
