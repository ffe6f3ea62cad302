namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The app's services the assistant's chat uses: language, loader, links and alerts.
/// </summary>
public interface IDigitalAssistantClientAdapter
{
    string Language { get; }
    void SetIsLoading(bool isLoading);
    void OpenUri(string uri);
    void ShowActionAlert(List<string> options, Func<int, Task> onSelection, string title);
    Task<bool> CreateAlert(string message, string title, string accept, string cancel);
    Task<bool> CreateAlertWithIcon(string message, string title, string accept, string cancel, string icon);

    /// <summary>
    /// Reads the digital assistant's context information from the hearing aids and shows it.
    /// </summary>
    Task GetContextInformationOfDA();
}
