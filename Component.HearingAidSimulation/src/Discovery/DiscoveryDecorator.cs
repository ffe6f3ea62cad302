/*
 * Puts simulated hearing systems in front of a real discovery service while forwarding every other
 * call to it unchanged. Fakes are read from the static FakeHearingSystems.FakeBleHearingSystems
 * collection. Starting a discovery stores the caller's callback, reports every fake through it at
 * once, and then starts the real discovery with the same callback. When the factory later raises
 * HearingSystemCreated, the full fake list is reported again through that stored callback. This
 * only happens once a discovery has been started. Lookups for bonded systems and availability
 * check the fakes first and only fall back to the wrapped service when no fake matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Utilities;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Discovery;

/// <summary>
/// Decorator for the <see cref="IDiscovery"/> provided by RENBEVIA.Foundation.SDK.Bluetooth.
/// It allows injecting fake hearing systems into the discovery process.
/// </summary>
internal sealed class DiscoveryDecorator : IDiscovery, IDisposable
{
    private readonly IDiscovery _discovery;
    private readonly IFakeHearingSystemFactory _hearingSystemFactory;
    /// <summary>
    /// Null until DiscoverHearingSystemsAsync first runs, so factory events before that inject
    /// nothing; each new discovery call replaces it, so only the latest callback receives later
    /// injections.
    /// </summary>
    private Action<IDiscoveryResult>? _onDiscoveryResultChanged;

    /// <summary>
    /// Initializes a new instance of the <see cref="DiscoveryDecorator"/> class.
    /// </summary>
    /// <param name="discovery">The original discovery to decorate.</param>
    /// <param name="hearingSystemFactory">The factory that creates the fake hearing aids.</param>
    public DiscoveryDecorator(
        IDiscovery discovery,
        IFakeHearingSystemFactory hearingSystemFactory)
    {
        _discovery = discovery;
        _hearingSystemFactory = hearingSystemFactory;
        // Removed again in Dispose; until then the factory keeps a reference to this decorator.
        _hearingSystemFactory.HearingSystemCreated += HearingSystemFactoryOnHearingSystemCreated;
    }

    private void HearingSystemFactoryOnHearingSystemCreated(object? sender, EventArgs e)
    {
        if (_onDiscoveryResultChanged is not null)
        {
            // Every fake in the collection is reported again, not just the newly created one, so a
            // consumer can receive the same fake result more than once.
            InjectFakesIfAvailable(_onDiscoveryResultChanged);
        }
    }

    /// <inheritdoc/>
    [Obsolete("Use AreHearingAidsConnectedAsync instead.")]
    public bool AreHearingAidsConnected()
    {
        return _discovery.AreHearingAidsConnected();
    }

    /// <inheritdoc/>
    public Task<bool> AreHearingAidsConnectedAsync(CancellationToken cancellationToken)
    {
        return _discovery.AreHearingAidsConnectedAsync(cancellationToken);
    }

    /// <inheritdoc/>
    public Task DiscoverHearingSystemsAsync(
        Action<IDiscoveryResult> onDiscoveryResultChanged,
        CancellationToken cancellationToken)
    {
        _onDiscoveryResultChanged = onDiscoveryResultChanged;
        // Fakes are reported synchronously, before the real discovery task is even started.
        InjectFakesIfAvailable(_onDiscoveryResultChanged);
        return _discovery.DiscoverHearingSystemsAsync(_onDiscoveryResultChanged, cancellationToken);
    }

    private static void InjectFakesIfAvailable(Action<IDiscoveryResult> onDiscoveryResultChanged)
    {
        // When IsNullOrEmpty reports no fakes, the callback is not invoked at all.
        if (FakeHearingSystems.FakeBleHearingSystems.IsNullOrEmpty())
        {
            return;
        }

        foreach (var fake in FakeHearingSystems.FakeBleHearingSystems)
        {
            onDiscoveryResultChanged(fake);
        }
    }

    /// <inheritdoc/>
    public async Task<IHearingSystem> GetBondedHearingSystemsAsync(
        Dictionary<Side, Guid> guids,
        CancellationToken cancellationToken)
    {
        // A matching fake takes priority; the wrapped service is only queried when none matches.
        var fakeHearingAid = GetFakeHearingSystemOrDefault(guids, cancellationToken);

        if (fakeHearingAid is not null)
        {
            return fakeHearingAid;
        }

        return await _discovery.GetBondedHearingSystemsAsync(guids, cancellationToken);
    }
    
    private static IHearingSystem? GetFakeHearingSystemOrDefault(
        IReadOnlyDictionary<Side, Guid> guids,
        CancellationToken cancellationToken)
    {
        if (FakeHearingSystems.FakeBleHearingSystems.IsNullOrEmpty())
        {
            return default;
        }

        foreach (var fake in FakeHearingSystems.FakeBleHearingSystems)
        {
            // A fake is skipped if any of its sides is missing from guids or carries a different
            // Guid; extra entries in guids are ignored. Example: a fake with Left=A and Right=B is
            // skipped for {Left:A} but matches {Left:A, Right:B}; a Left-only fake with Left=A
            // matches {Left:A, Right:C}. A fake with no sides matches any input, and the first
            // match in enumeration order wins.
            var hasUnrelatedGuid = fake.HearingSystem.Sides.Any(
                x => 
                    !guids.ContainsKey(x) || 
                    fake.HearingSystem.DiscoveryInformation().GetGuid(x) != guids[x]); 

            if (hasUnrelatedGuid)
            {
                continue;
            }

            return fake.HearingSystem;
        }

        return null;
    }

    /// <inheritdoc/>
    [Obsolete("Use IsAvailableAsync instead.")]
    public bool IsAvailable(Guid guid)
    {
        return _discovery.IsAvailable(guid);
    }

    /// <inheritdoc/>
    public async Task<bool> IsAvailableAsync(
        Guid guid,
        CancellationToken cancellationToken)
    {
        if (FakeHearingSystems.FakeBleHearingSystems.IsNullOrEmpty())
        {
            return await _discovery.IsAvailableAsync(guid, cancellationToken);
        }

        // True as soon as any side Guid of any fake equals guid, without querying the wrapped
        // service.
        if (FakeHearingSystems.FakeBleHearingSystems.Any(
                discovery => discovery.HearingSystem.Sides.Any(
                    x => discovery.HearingSystem.DiscoveryInformation().GetGuid(x) == guid)))
        {
            return true;
        }

        // Also reached when fakes exist but none of them carries this Guid.
        return await _discovery.IsAvailableAsync(guid, cancellationToken);
    }

    /// <inheritdoc/>
    public Task DiscoverUnbondedHearingSystemsAsync(
        Action<IDiscoveryResult> onDiscoveryResultChanged,
        CancellationToken cancellationToken)
    {
        // Unbonded discovery receives no fakes and is forwarded unchanged.
        return _discovery.DiscoverUnbondedHearingSystemsAsync(onDiscoveryResultChanged, cancellationToken);
    }

    /// <inheritdoc/>
    public bool IsDiscovering => _discovery.IsDiscovering;
    
    /// <inheritdoc/>
    public void Dispose()
    {
        // Detaches from the factory so later creations no longer re-inject fakes; the stored
        // callback itself is kept.
        _hearingSystemFactory.HearingSystemCreated -= HearingSystemFactoryOnHearingSystemCreated;
    }
}
