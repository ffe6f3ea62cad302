using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Creation;
using DryIoc;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Extension;

/// <summary>
/// Creates <see cref="IDigitalAssistantExtension"/> instances.
/// </summary>
/// <remarks>
/// This extension fake implements hence functionality of the extension only.
/// </remarks>
internal class FakeDigitalAssistantExtensionFactory
    : IFakeExtensionFactory<IDigitalAssistantExtension>
{
    /// <summary>
    /// Create a extension.
    /// </summary>
    /// <param name="hearingSystem">
    /// The hearing system that creates the extension.
    /// </param>
    /// <param name="container">
    /// The dependency injection container.
    /// </param>
    /// <param name="args">
    /// Additional arguments for instantiation (not used).
    /// </param>
    /// <returns>
    /// The requested extension.
    /// </returns>
    public IDigitalAssistantExtension CreateExtension(
        IFakeBleHearingSystem hearingSystem, IResolverContext container, object[] args)
    {
        // The args are used to resolve the repository, but GetInstance keeps only the first
        // repository, so args sent on later calls are ignored.
        return FakeDigitalAssistantExtension.
            GetInstance(
                hearingSystem, 
                container.Resolve<IDigitalAssistantRepository>(args));
    }
}
