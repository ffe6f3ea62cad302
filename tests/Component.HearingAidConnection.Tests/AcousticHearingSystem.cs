using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.Tests;

/// <summary>
/// The acoustic twin of a hearing system, built from its device ids; selecting it succeeds.
/// </summary>
internal sealed class AcousticHearingSystem : IHearingSystem, IDeviceInformationExtension
{
    private readonly Dictionary<Side, Guid> _ids;

    public AcousticHearingSystem(Dictionary<Side, Guid> ids)
    {
        _ids = ids;
    }

    public bool IsSelected { get; private set; }

    public Side MasterSide => _ids.Keys.First();

    public IEnumerable<Side> Sides => _ids.Keys;

    public bool HasSide(Side side) => _ids.ContainsKey(side);

    public string ToString(Side side) => $"[Acoustic|{side}]";

    public Task<bool> SelectAsync(CancellationToken cancellationToken) => Task.FromResult(IsSelected = true);

    public Task DeselectAsync(CancellationToken cancellationToken) => Task.FromResult(IsSelected = false);

    public IDeviceInformationExtension DeviceInformation() => this;

    public Guid GetGuid(Side side) => _ids[side];
}
