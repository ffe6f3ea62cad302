/*
 * Builds one Bluetooth extension for a fake hearing system, given a DryIoc resolver context and
 * extra arguments.
 */
using DryIoc;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Abstraction.Creation;

public interface IFakeExtensionFactory<TExtension>
  where TExtension : IExtension
{
    TExtension CreateExtension(IFakeBleHearingSystem hearingSystem, IResolverContext container, object[] args);
}
