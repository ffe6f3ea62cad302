namespace DRALADEX.Core.Services.Prepare;

/// <summary>
/// PrepareManager of the app.
/// </summary>
public interface IPrepareManager
{
}
