namespace DRALADEX.Core.Services.InternalDataCollection;

/// <summary>
/// InternalDataCollectionService of the app.
/// </summary>
public class InternalDataCollectionService : IInternalDataCollection
{
}
