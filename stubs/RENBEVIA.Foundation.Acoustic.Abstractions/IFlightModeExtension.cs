// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Acoustic.Abstractions
{
    /// <summary>
    /// Flight mode of the hearing instruments, switched by acoustic command.
    /// </summary>
    public interface IFlightModeExtension
    {
        /// <summary>
        /// Plays the command that puts the hearing instruments into flight mode; true on success.
        /// </summary>
        Task<bool> EnableAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Plays the command that takes the hearing instruments out of flight mode; true on success.
        /// </summary>
        Task<bool> DisableAsync(CancellationToken cancellationToken);
    }
}
