/*
 * Base for stored records, giving each one an auto-incremented SQLite primary key Id.
 */
using System.Diagnostics.CodeAnalysis;
using SQLite;

namespace Component.HearingAidSimulation.Abstraction.Entities;

[ExcludeFromCodeCoverage]
public abstract class Entity
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
}
