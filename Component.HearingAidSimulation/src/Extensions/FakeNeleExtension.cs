using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Nele feature of a fake hearing system; the feature has no members.
    /// </summary>
    internal class FakeNeleExtension : INeleExtension
    {
    }
}
