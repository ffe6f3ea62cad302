using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Interfaces;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// Shows the assistant's settings menu rows through the app's action sheet.
/// </summary>
public class DigitalAssistantPopupHelper : IDigitalAssistantPopupHelper
{
    private readonly IDigitalAssistantClientAdapter _clientAdapter;

    /// <summary>
    /// Creates the helper.
    /// </summary>
    public DigitalAssistantPopupHelper(IDigitalAssistantClientAdapter clientAdapter)
    {
        _clientAdapter = clientAdapter;
    }

    /// <summary>
    /// Shows the rows' texts as an action sheet titled <paramref name="title"/>;
    /// <paramref name="onSelection"/> gets the chosen row's index, or -1 when the sheet was cancelled.
    /// </summary>
    public Task ShowActionAlertWithMenuIcons(List<SettingsMenuRowItem> items, Func<int, Task> onSelection, string title)
    {
        _clientAdapter.ShowActionAlert(items.Select(item => item.LocalizedValue).ToList(), onSelection, title);
        return Task.CompletedTask;
    }
}
