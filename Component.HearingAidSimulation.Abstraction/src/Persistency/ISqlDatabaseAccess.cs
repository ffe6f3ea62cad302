using System.Collections.Generic;
using System.Threading.Tasks;

namespace Component.HearingAidSimulation.Abstraction.Persistency;

/// <summary>
/// Runs SQL statements typed by hand against the simulation's database.
/// </summary>
public interface ISqlDatabaseAccess
{
    /// <summary>
    /// Runs the statement; returns its result rows, each as column name and value (none for a statement
    /// that returns no rows).
    /// </summary>
    Task<IList<Dictionary<string, object>>> ExecuteStatementAsync(string statement);
}
