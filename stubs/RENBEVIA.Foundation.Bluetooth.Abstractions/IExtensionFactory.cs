// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Builds an extension of type T for a hearing system.
    /// </summary>
    public interface IExtensionFactory<out T> where T : IExtension
    {
        /// <summary>
        /// The extension for the hearing system.
        /// </summary>
        T GetExtension(IHearingSystem hearingSystem, params object[] arguments);
    }
}
