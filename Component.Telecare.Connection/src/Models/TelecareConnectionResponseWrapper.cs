using Component.Http.Services.HttpManager;

namespace Component.Telecare.Connection.Models;

/// <summary>
/// The answer to a connect call with the state the call ended in.
/// </summary>
public class TelecareConnectionResponseWrapper(ConnectionResponse connectionResponse, HttpOperationResultState resultState, string message)
{
    public ConnectionResponse ConnectionResponse { get; } = connectionResponse;

    public HttpOperationResultState ResultState { get; } = resultState;

    public string Message { get; } = message;
}
