/*
 * Banner alert control: show it with a message and button callbacks, hide it, and signal
 * visibility changes through an event.
 */
using System;
using Component.RemoteControl.Handlers;

namespace Component.RemoteControl.Services;

public interface IBannerAlertService
{
    /// <summary>
    /// Button texts come in confirm-then-cancel order, but the actions come cancel-then-confirm, so
    /// callers must match them carefully.
    /// </summary>
    void ShowBannerAlert(string message, string confirmButtonText, string cancelButtonText, Action cancelButtonAction, Action confirmButtonAction);

    void HideBannerAlert();

    event EventHandler<BannerVisibilityChangedEventArgs> BannerVisibilityChanged;
}
