/*
 * Presents a fixed hearing system as a discovery result that always reports itself complete and
 * non-empty. The Id is set at construction, and the side flags are derived from the wrapped
 * system. Name and short name are read from the Left side's discovery information.
 */
using System;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Discovery;

/// <summary>
/// An eternal implementation of <see cref="IDiscoveryResult"/> with some functionality removed for the sake of a fake environment.
/// </summary>
public class FakeDiscoveryResult : IDiscoveryResult
{
    private readonly IHearingSystem _hearingSystem;

    public FakeDiscoveryResult(int id, IHearingSystem hearingSystem)
    {
        Id = id;
        _hearingSystem = hearingSystem;
    }

    public IHearingSystem HearingSystem
    {
        get => _hearingSystem;
        // The wrapped system is fixed at construction; any attempt to replace it throws.
        set => throw new NotSupportedException();
    }

    public bool HasLeft => _hearingSystem.HasSide(Side.Left);

    public bool HasRight => _hearingSystem.HasSide(Side.Right);

    public int Id { get; }

    public bool IsComplete => true;
    public bool IsEmpty => false;

    /// <summary>
    /// Always reads the Left side, even when the wrapped system only has a Right side.
    /// </summary>
    public string Name => _hearingSystem.DiscoveryInformation().GetName(Side.Left);

    public string ShortName => _hearingSystem.DiscoveryInformation().GetShortName(Side.Left);

    public string GetDescription()
    {
        return Name;
    }
}
