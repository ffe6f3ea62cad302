using Component.Http.Services.HttpManager;

namespace Component.Telecare.Chat.Models;

/// <summary>
/// Equalizer settings with the state of the call that fetched them.
/// </summary>
public class EqualizerSettingsWrapper
{
    public EqualizerSettingsWrapper(EqualizerSettings equalizerSettings, HttpOperationResultState resultState, string message)
    {
        EqualizerSettings = equalizerSettings;
        ResultState = resultState;
        Message = message;
    }

    public EqualizerSettings EqualizerSettings { get; }

    public HttpOperationResultState ResultState { get; }

    public string Message { get; }
}
