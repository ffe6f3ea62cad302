/*
 * Turns banner show and hide requests into BannerVisibilityChanged events. Showing sends a visible
 * flag of true with the message, button texts and actions; hiding sends false alone. Both go
 * through one overridable raiser.
 */
using Component.RemoteControl.Handlers;

namespace Component.RemoteControl.Services;

public class BannerAlertService : IBannerAlertService
{
    public event EventHandler<BannerVisibilityChangedEventArgs> BannerVisibilityChanged;

    public void HideBannerAlert()
    {
        OnBannerVisibilityChanged(new BannerVisibilityChangedEventArgs(false));
    }

    public void ShowBannerAlert(string message, string confirmButtonText, string cancelButtonText, Action cancelButtonAction, Action confirmButtonAction)
    {
        OnBannerVisibilityChanged(new BannerVisibilityChangedEventArgs(true, message, cancelButtonText, confirmButtonText, cancelButtonAction, confirmButtonAction));
    }

    protected virtual void OnBannerVisibilityChanged(BannerVisibilityChangedEventArgs e)
    {
        // The null-conditional call makes raising a no-op when no handler is subscribed.
        BannerVisibilityChanged?.Invoke(this, e);
    }
}
