using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Operation timer of a fake hearing system; the feature has no members.
    /// </summary>
    internal class FakeOperationTimerExtension : IOperationTimerExtension
    {
    }
}
