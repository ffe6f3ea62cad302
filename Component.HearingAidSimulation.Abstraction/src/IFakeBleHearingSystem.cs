/*
 * Hearing system whose extensions can be attached and detached at run time, each addressed by its
 * extension interface type.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Abstraction;

public interface IFakeBleHearingSystem : IHearingSystem
{
    void AddExtension<TInterface, TService>(TService extension)
      where TInterface : IExtension
      where TService : TInterface;

    void RemoveExtension<T>()
      where T : IExtension;
}
