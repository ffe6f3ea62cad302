using Component.Contracts;
using Component.DigitalAssistant;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.ViewModel;
using DRALADEX.Sidebar.Glue;
using Microsoft.Maui.Controls;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.TaskExtension;
using ILauncher = Microsoft.Maui.ApplicationModel.ILauncher;

namespace DRALADEX.Core.Adapters;

/// <summary>
/// The app's services for the digital assistant's chat: the language of the app's culture, the
/// app's loading view, links opened by the phone, the app's alerts and action sheet, and the read
/// of the assistant's context information for the developer page.
/// </summary>
public class DigitalAssistantClientAdapter : IDigitalAssistantClientAdapter
{
    private readonly ICultureInfoService _cultureInfoService;
    private readonly INativeActivityIndicatorGlue _activityIndicator;
    private readonly ILauncher _launcher;
    private readonly IAlertService _alertService;
    private readonly ILocalizationService _localizationService;
    private readonly IUiThreadService _uiThreadService;
    private readonly DigitalAssistantGetContextInformationViewModel _contextInformationViewModel;

    /// <summary>
    /// Creates the adapter.
    /// </summary>
    public DigitalAssistantClientAdapter(ICultureInfoService cultureInfoService,
        INativeActivityIndicatorGlue activityIndicator,
        ILauncher launcher,
        IAlertService alertService,
        ILocalizationService localizationService,
        IUiThreadService uiThreadService,
        DigitalAssistantGetContextInformationViewModel contextInformationViewModel)
    {
        _cultureInfoService = cultureInfoService;
        _activityIndicator = activityIndicator;
        _launcher = launcher;
        _alertService = alertService;
        _localizationService = localizationService;
        _uiThreadService = uiThreadService;
        _contextInformationViewModel = contextInformationViewModel;
    }

    /// <summary>
    /// The two-letter code of the app's current culture.
    /// </summary>
    public string Language => _cultureInfoService.GetCurrentCulture().TwoLetterISOLanguageName;

    /// <summary>
    /// Shows the app's loading view while <paramref name="isLoading"/> is true, hides it otherwise.
    /// </summary>
    public void SetIsLoading(bool isLoading)
    {
        if (isLoading)
        {
            _activityIndicator.ShowLoadingView();
        }
        else
        {
            _activityIndicator.DismissLoadingView();
        }
    }

    /// <summary>
    /// Has the phone open the link with the app that handles it.
    /// </summary>
    public void OpenUri(string uri)
    {
        if (!Uri.TryCreate(uri, UriKind.Absolute, out var link))
        {
            Log.Error($"Digital assistant link not opened, not an absolute URI: {uri}");
            return;
        }

        OpenLink(link).AsFireAndForget();
    }

    /// <summary>
    /// Shows the options as an action sheet with a cancel button; <paramref name="onSelection"/> gets
    /// the chosen option's index, or -1 when the sheet was cancelled.
    /// </summary>
    public void ShowActionAlert(List<string> options, Func<int, Task> onSelection, string title)
    {
        _uiThreadService.ExecuteOnUiThread(() => ShowActionSheet(options, onSelection, title).AsFireAndForget());
    }

    /// <summary>
    /// Shows the app's alert; true when the accept button was chosen.
    /// </summary>
    public Task<bool> CreateAlert(string message, string title, string accept, string cancel)
    {
        return _alertService.CreateAlert(message, title, accept, cancel);
    }

    /// <summary>
    /// Shows the app's alert with the icon; true when the accept button was chosen.
    /// </summary>
    public Task<bool> CreateAlertWithIcon(string message, string title, string accept, string cancel, string icon)
    {
        return _alertService.CreateAlert(message, title, accept, cancel, icon);
    }

    /// <summary>
    /// Reads the assistant's context information from both hearing aids into the context
    /// information view model.
    /// </summary>
    public Task GetContextInformationOfDA()
    {
        return _contextInformationViewModel.GetDigitalAssistantContextInformation();
    }

    private async Task OpenLink(Uri link)
    {
        if (!await _launcher.OpenAsync(link))
        {
            Log.Error($"Digital assistant link could not be opened: {link}");
        }
    }

    private async Task ShowActionSheet(List<string> options, Func<int, Task> onSelection, string title)
    {
        var cancel = _localizationService.GetLocalizedString(LocalizationKeys.Cancel);
        var choice = await Application.Current.MainPage.DisplayActionSheetAsync(title, cancel, null, options.ToArray());
        await onSelection(options.IndexOf(choice));
    }
}
