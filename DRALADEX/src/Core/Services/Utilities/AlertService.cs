using Component.Contracts;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// Shows the components' alerts on the app's current page.
/// </summary>
public class AlertService : IAlertService
{
    /// <summary>
    /// Shows the alert; true when the user chose accept. With no cancel text the alert has one button.
    /// </summary>
    public async Task<bool> CreateAlert(string message, string title = "", string accept = "", string cancel = "", string icon = "")
    {
        var page = Application.Current?.Windows.FirstOrDefault()?.Page;
        if (page == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(cancel))
        {
            await page.DisplayAlertAsync(title, message, string.IsNullOrEmpty(accept) ? "OK" : accept);
            return true;
        }

        return await page.DisplayAlertAsync(title, message, accept, cancel);
    }
}
