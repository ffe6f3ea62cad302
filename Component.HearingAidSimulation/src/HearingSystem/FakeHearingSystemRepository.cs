/*
 * Publishes simulated hearing systems as discovery results in the static
 * FakeHearingSystems.FakeBleHearingSystems. The constructor subscribes to the factory's creation
 * event, so each newly created system triggers a reload of that list. MakeFakesAvailable prepares
 * the tables and loads the stored systems; if there are none, it creates a default one and lets
 * the event refresh the list. MakeFakesUnavailable sets the list to null.
 */
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Discovery;

using Microsoft.Extensions.Logging;

using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.HearingSystem;

public class FakeHearingSystemRepository : IFakeHearingSystemRepository
{
    private readonly IFakeHearingSystemFactory _factory;
    private readonly ILogger<FakeHearingSystemRepository> _logger;

    public FakeHearingSystemRepository(IFakeHearingSystemFactory factory, ILogger<FakeHearingSystemRepository> logger)
    {
        _factory = factory;
        _logger = logger;
        // The factory keeps only its first subscriber, so this refresh is wired up only if no
        // other handler subscribed before it.
        _factory.HearingSystemCreated += OnHearingSystemCreated;
    }

    public async Task MakeFakesAvailable(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Enabling fake hearing aids");

        await _factory.InitializeDatabase();
        _logger.LogInformation("Initialized database");

        var hearingSystems = (await _factory.LoadAllHearingSystems()).ToArray();
        _logger.LogInformation($"Loaded {hearingSystems.Count()} from the DB");

        // With an empty database the list is filled by the creation event's handler; otherwise it
        // is refreshed here directly.
        if (hearingSystems.Any() is not true)
        {
            _logger.LogInformation("No fakes in the DB, creating default fake");
            await _factory.CreateHearingSystemInDatabase();
        }
        else
        {
            await UpdateHearingSystemCache();
        }
    }

    private void OnHearingSystemCreated(object? sender, EventArgs e)
    {
        // Blocks the raising thread until the cache refresh finishes, since event handlers cannot
        // be awaited; the refresh runs off that thread, so a UI thread raising the event does not
        // wait on itself.
        Task.Run(UpdateHearingSystemCache).GetAwaiter().GetResult();
    }

    public async Task UpdateHearingSystemCache()
    {
        var discoveryResults = (await _factory.LoadAllHearingSystems()).Select((hs, i) => CreateDiscoveryResult(i, hs)).ToArray();
        _logger.LogInformation($"Providing {discoveryResults.Length} fake hearing system(s)");
        // Replaces the whole published array rather than merging into it.
        FakeHearingSystems.FakeBleHearingSystems = discoveryResults;
    }

    private static IDiscoveryResult CreateDiscoveryResult(int i, IHearingSystem hs)
    {
        // Gives ids going down from -1 by load order: index 0 gets -1 and index 2 gets -3, so no
        // id is zero or positive.
        return new FakeDiscoveryResult(-1 - i, hs);
    }

    public void MakeFakesUnavailable()
    {
        FakeHearingSystems.FakeBleHearingSystems = null;
    }
}
