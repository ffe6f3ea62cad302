namespace DRALADEX.Core.Services.InternalDataCollection;

/// <summary>
/// InternalDataCollection of the app.
/// </summary>
public interface IInternalDataCollection
{
}
