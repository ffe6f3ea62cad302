using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Persistency;
using DryIoc;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.DigitalAssistant.Tests;

/// <summary>
/// The simulation's container with the digital assistant simulation added, its database in a temporary
/// file, and the one fake hearing system it makes available, its assistant contexts read once per side
/// (the fake takes settings only for a side read before). Shared by the tests because the fake
/// extension is a process-wide instance.
/// </summary>
public sealed class SimulatedHearingSystem : IDisposable
{
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"da-fakes-{Guid.NewGuid()}.db");

    public SimulatedHearingSystem()
    {
        Container = new Container(rules => rules.WithoutThrowOnRegisteringDisposableTransient()
                .WithDefaultIfAlreadyRegistered(IfAlreadyRegistered.Replace)
                .With(FactoryMethod.ConstructorWithResolvableArguments))
            .WithDependencyInjectionAdapter();
        Container.Populate(new ServiceCollection().AddLogging());
        Container.Register<IDiscovery, RENBEVIA.Foundation.Bluetooth.Discovery>(Reuse.Singleton);
        Container.RegisterFakePersistency(_databasePath).RegisterFakes().AddDigitalAssistantSimulation();

        Container.Resolve<IFakeHearingSystemRepository>().MakeFakesAvailable(CancellationToken.None).GetAwaiter().GetResult();
        HearingSystem = FakeHearingSystems.FakeBleHearingSystems.Single().HearingSystem;
        foreach (var side in new[] { Side.Left, Side.Right })
        {
            HearingSystem.DigitalAssistant().GetContextInformationAsync(side, 1, CancellationToken.None).GetAwaiter().GetResult();
        }
    }

    public IContainer Container { get; }

    public IHearingSystem HearingSystem { get; }

    public void Dispose()
    {
        FakeHearingSystems.FakeBleHearingSystems = null;
        Container.Dispose();
        File.Delete(_databasePath);
    }
}
