/*
 * Builds the popup's XAML-defined view and binds it to the supplied view model.
 */
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using Component.Telecare.Core;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Views;

public partial class UpdateInfoPopup
{
    public UpdateInfoPopup(UpdateInfoPopupViewModel infoPopupViewModel)
    {
        InitializeComponent();
        // XAML bindings resolve against this view model.
        BindingContext = infoPopupViewModel;
    }
}
