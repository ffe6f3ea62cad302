namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// DefineTargetPageAfterCancelingTelecareConnection of the app.
/// </summary>
public interface IDefineTargetPageAfterCancelingTelecareConnection
{
}
