/*
 * Resolves a service from DryIoc while passing a HearingSystemEntity as a runtime argument, so a
 * constructor that takes that entity receives this specific instance.
 */
using System;
using Component.HearingAidSimulation.Abstraction.Entities;
using DryIoc;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

public static class ContainerExtensions
{
    public static T ResolveForHearingSystem<T>(this IContainer container, HearingSystemEntity hearingSystem) =>
        container.Resolve<T>(new object[] { hearingSystem });

    public static object ResolveForHearingSystem(this IContainer container, Type serviceType, HearingSystemEntity hearingSystem) =>
        container.Resolve(serviceType, new object[] { hearingSystem });
}
