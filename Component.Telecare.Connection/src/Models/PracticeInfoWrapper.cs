using Component.Http.Services.HttpManager;

namespace Component.Telecare.Connection.Models;

/// <summary>
/// The practice information with the state of the call that fetched it.
/// </summary>
public class PracticeInfoWrapper(PracticeInfoModel model, HttpOperationResultState resultState, string message)
{
    public PracticeInfoModel Model { get; } = model;

    public HttpOperationResultState ResultState { get; } = resultState;

    public string Message { get; } = message;
}
