/*
 * Base for records that belong to one side of one hearing system; HearingSystem holds the
 * HearingSystemEntity Id.
 */
using System.Diagnostics.CodeAnalysis;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Entities;

[ExcludeFromCodeCoverage]
public abstract class SideEntity : Entity
{
    public int HearingSystem { get; set; }

    public Side Side { get; set; }
}
