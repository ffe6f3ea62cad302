using Component.Http.Services.HttpManager;

namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Shows the error dialog of a failed call.
/// </summary>
public interface IErrorCodeService
{
    void ShowErrorDialog(HttpOperationResultState resultState);
}
