/*
 * A popup that closes itself: a one-shot timer starts when the page appears, and when it elapses
 * it runs the bound view model's close command; the view model's Duration, when set, replaces the
 * 3000 ms default.
 */
using System.Windows.Input;

using Component.Consent.ViewModels;

using Mopups.Pages;

namespace Component.Consent.Maui.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ToastMessage : PopupPage, IDisposable
{
    /// <summary>
    /// Default interval in milliseconds.
    /// </summary>
    private const int duration = 3000;
    private readonly System.Timers.Timer _timer;
    private ToastMessageViewModel _viewModel;

    public ToastMessage()
    {
        InitializeComponent();

        // AutoReset false makes Elapsed fire once per Start.
        _timer = new()
        {
            Interval = duration,
            AutoReset = false
        };

        _timer.Elapsed += CloseButtonTapped;
    }

    protected override void OnAppearing()
    {
        _timer.Start();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // Unhooked before Stop, so a late elapse cannot run the close command.
        _timer.Elapsed -= CloseButtonTapped;
        _timer.Stop();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // The as-cast gives null for other contexts, which keeps the existing interval.
        _viewModel = BindingContext as ToastMessageViewModel;

        if (_viewModel is not null)
        {
            _timer.Interval = _viewModel.Duration;
        }
    }

    /// <summary>
    /// Passes the binding context's hash code as the command parameter.
    /// </summary>
    internal void CloseButtonTapped(object sender, EventArgs e)
    {
        ((ICommand)_viewModel.CloseTappedCommand).Execute(BindingContext.GetHashCode());
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDispoable)
    {
        // The timer is disposed whatever the flag's value.
        _timer.Dispose();
    }
}
