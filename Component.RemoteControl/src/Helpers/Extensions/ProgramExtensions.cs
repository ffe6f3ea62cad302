/*
 * Extension that reports whether a program id equals ProgramId.Universal.
 */
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Helpers.Extensions;

internal static class ProgramExtensions
{
    internal static bool IsUniversal(this ProgramId programId)
    {
        return programId == ProgramId.Universal;
    }
}
