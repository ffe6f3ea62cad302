/*
 * Adds a program id to a side record, so rows of such a type can differ per program as well as per
 * side.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

#pragma warning disable CS8618

namespace Component.HearingAidSimulation.Abstraction.Entities;

[ExcludeFromCodeCoverage]
[DebuggerDisplay("{GetType().Name} (Id: {Id}|Side: {Side}|Program: {Program})")]
public abstract class ProgramBoundEntity : SideEntity
{
    public ProgramId Program { get; set; }
}
