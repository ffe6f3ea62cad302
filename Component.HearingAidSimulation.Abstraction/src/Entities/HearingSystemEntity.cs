/*
 * Root record for one simulated hearing system; side records point to its Id.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
#pragma warning disable CS8618

namespace Component.HearingAidSimulation.Abstraction.Entities;

[ExcludeFromCodeCoverage]
[DebuggerDisplay("Hearing System (Id: {Id})")]
public class HearingSystemEntity : Entity
{
}
