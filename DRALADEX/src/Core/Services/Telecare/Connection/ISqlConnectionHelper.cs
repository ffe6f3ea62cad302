namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// Database access for one table type.
/// </summary>
public interface ISqlConnectionHelper<T>
{
}
