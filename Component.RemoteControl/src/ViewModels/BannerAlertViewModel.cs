/*
 * Shows a banner alert whose message, button texts and button actions all come from the banner
 * alert service's BannerVisibilityChanged event. The view binds to the read-only properties and
 * the two commands. The subscription is made in NavigatedTo. Pressing either button runs the
 * action supplied with the latest event and then asks the service to hide the banner.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Handlers;
using Component.RemoteControl.Services;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.ViewModels;

internal class BannerAlertViewModel : HomeViewChildViewModel
{
    private string? _bannerMessage;

    private string? _bannerCancelButtonText;

    private string? _bannerConfirmButtonText;

    private bool _isBannerVisible;

    private Action? _bannerCancelAction;

    private Action? _bannerConfirmAction;

    private readonly IBannerAlertService _bannerAlertService;

    /// <summary>
    /// These expression-bodied properties build a new Command on every read, so two bindings never
    /// share one instance.
    /// </summary>
    public ICommand BannerCancelCommand => new Component.Command.Command(_ => OnBannerCancel());

    public ICommand BannerConfirmCommand => new Component.Command.Command(_ => OnBannerConfirm());

    public string? BannerMessage
    {
        get => _bannerMessage;
        // The private setters mean these values change only through OnBannerVisibilityChanged.
        private set => Set(ref _bannerMessage, value);
    }

    public string? BannerCancelButtonText
    {
        get => _bannerCancelButtonText;
        private set => Set(ref _bannerCancelButtonText, value);
    }

    public string? BannerConfirmButtonText
    {
        get => _bannerConfirmButtonText;
        private set => Set(ref _bannerConfirmButtonText, value);
    }

    public bool IsBannerVisible
    {
        get => _isBannerVisible;
        private set => Set(ref _isBannerVisible, value);
    }

    public BannerAlertViewModel(
        IHearingSystemProvider hearingSystemProvider,
        IProgramService programService,
        IBannerAlertService bannerAlertService,
        ILogger<BannerAlertViewModel> logger)
        : base(hearingSystemProvider, programService, logger)
    {
        _bannerAlertService = bannerAlertService;
    }

    public override Task NavigatedTo()
    {
        // Removing the handler before adding it keeps exactly one subscription however often the
        // view is navigated to. The removal does nothing when no subscription exists.
        _bannerAlertService.BannerVisibilityChanged -= OnBannerVisibilityChanged;
        _bannerAlertService.BannerVisibilityChanged += OnBannerVisibilityChanged;
        return base.NavigatedTo();
    }

    /// <summary>
    /// Every field is overwritten from the event, so a missing value or action becomes null rather
    /// than keeping the previous one. Visibility is set last, after the content.
    /// </summary>
    private void OnBannerVisibilityChanged(object? sender, BannerVisibilityChangedEventArgs e)
    {
        BannerMessage = e.Message;
        BannerCancelButtonText = e.CancelText;
        BannerConfirmButtonText = e.ConfirmText;
        _bannerCancelAction = e.CancelAction;
        _bannerConfirmAction = e.ConfirmAction;
        IsBannerVisible = e.IsVisible;
    }

    private void OnBannerCancel()
    {
        // A null action is skipped, but HideBannerAlert is still called. If the action throws, the
        // hide is not reached.
        _bannerCancelAction?.Invoke();
        _bannerAlertService.HideBannerAlert();
    }

    private void OnBannerConfirm()
    {
        _bannerConfirmAction?.Invoke();
        _bannerAlertService.HideBannerAlert();
    }

}
