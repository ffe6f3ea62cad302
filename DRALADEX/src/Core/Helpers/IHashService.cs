namespace DRALADEX.Core.Helpers;

/// <summary>
/// HashService of the app.
/// </summary>
public interface IHashService
{
}
