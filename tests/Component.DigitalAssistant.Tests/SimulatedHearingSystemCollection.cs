namespace Component.DigitalAssistant.Tests;

/// <summary>
/// The test classes that run on the one simulated hearing system, one after another.
/// </summary>
[CollectionDefinition(Name)]
public class SimulatedHearingSystemCollection : ICollectionFixture<SimulatedHearingSystem>
{
    public const string Name = "Simulated hearing system";
}
