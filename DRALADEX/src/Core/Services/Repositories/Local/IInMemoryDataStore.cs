namespace DRALADEX.Core.Services.Repositories.Local;

/// <summary>
/// InMemoryDataStore of the app.
/// </summary>
public interface IInMemoryDataStore
{
}
