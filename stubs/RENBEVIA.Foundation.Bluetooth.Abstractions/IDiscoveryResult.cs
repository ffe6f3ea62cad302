// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// A hearing system found by discovery.
    /// </summary>
    public interface IDiscoveryResult
    {
        /// <summary>
        /// The hearing system found.
        /// </summary>
        IHearingSystem HearingSystem { get; set; }

        /// <summary>
        /// Whether a left instrument was found.
        /// </summary>
        bool HasLeft { get; }

        /// <summary>
        /// Whether a right instrument was found.
        /// </summary>
        bool HasRight { get; }

        /// <summary>
        /// Id of the result within one discovery.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Whether every instrument of the system was found.
        /// </summary>
        bool IsComplete { get; }

        /// <summary>
        /// Whether no instrument is left in the result.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Name of the system.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Short name of the system.
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Text that describes the result.
        /// </summary>
        string GetDescription();
    }
}
