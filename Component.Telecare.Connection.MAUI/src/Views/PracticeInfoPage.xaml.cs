/*
 * Loads the page layout from its XAML and binds its controls to the view model passed to the
 * constructor.
 */
using Component.Telecare.Connection.ViewModels;
using Component.Telecare.Connection.MAUI.Extensions;

namespace Component.Telecare.Connection.MAUI.Views;
    public partial class PracticeInfoPage : ContentPage
    {
        public PracticeInfoPage(PracticeInfoViewModel viewModel)
        {
            InitializeComponent();
            this.BindingContext = viewModel;
        }
    }
