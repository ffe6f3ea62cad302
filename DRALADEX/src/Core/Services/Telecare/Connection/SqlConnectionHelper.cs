namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// Database access for one table type.
/// </summary>
public class SqlConnectionHelper<T> : ISqlConnectionHelper<T>
{
}
