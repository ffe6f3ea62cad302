/*
 * Registers the digital-assistant simulation services in a DryIoc container and returns the
 * container so calls can be chained.
 */
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions;
using DryIoc;
using Component.HearingAidSimulation.Abstraction.Creation;
using Component.HearingAidSimulation.Abstraction.Persistency;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Extension;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation;

public static class Startup
{
    public static IContainer AddDigitalAssistantSimulation(this IContainer container)
    {
        // SpecializedFakeFeatures
        container.Register<IFakeExtensionFactory<IDigitalAssistantExtension>, FakeDigitalAssistantExtensionFactory>();

        // Repo
        container.Register<IDigitalAssistantRepository, DigitalAssistantRepository>();
        // DigitalAssistantCreator is registered as a concrete type so
        // DigitalAssistantEntityFactory can resolve it with a hearing-system argument.
        container.Register<DigitalAssistantCreator>();
        // AppendNewImplementation adds this factory next to other IEntityFactory registrations. It
        // skips the registration if this same implementation type is already registered, so
        // calling the method twice does not duplicate it.
        container.Register<IEntityFactory, DigitalAssistantEntityFactory>(
            ifAlreadyRegistered: IfAlreadyRegistered.AppendNewImplementation);

        return container;
    }
}
