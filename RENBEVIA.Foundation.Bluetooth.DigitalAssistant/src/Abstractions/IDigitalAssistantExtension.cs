using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.DigitalAssistant.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions;

/// <summary>
///     IDigitalAssistantExtension interface.
/// </summary>
/// <seealso cref="RENBEVIA.Foundation.Bluetooth.Abstractions.IExtension" />
public interface IDigitalAssistantExtension : IExtension
{
	/// <summary>
	///     Gets the context information.
	/// </summary>
	/// <param name="side">The side.</param>
	/// <param name="programId">The program Id.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>The <see cref="DigitalAssistantContextInformationDto" />.</returns>
	Task<DigitalAssistantContextInformationDto?> GetContextInformationAsync(Side side, int programId, CancellationToken cancellationToken);

	/// <summary>
	///      Determines whether the digital assistant is available.
	/// </summary>
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>
	///   <c>true</c> if the digital assistant is  available; otherwise, <c>false</c>.
	/// </returns>
	Task<bool> IsAvailableAsync(Side side, CancellationToken cancellationToken);

	/// <summary>
	///      Determines whether the digital assistant is enabled.
	/// </summary>
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>
	///   <c>true</c> if the digital assistant is enabled; otherwise, <c>false</c>.
	/// </returns>
	Task<bool> IsEnabledAsync(Side side, CancellationToken cancellationToken);

	/// <summary>
	///     Returns the digital assistant Identifier.
	/// </summary>
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>The GUID of the digital assistant.</returns>
	Task<Guid> GetIdAsync(Side side, CancellationToken cancellationToken);

	/// <summary>
	/// Returns if the digital assistant tied but not yet delivered setting changes exist.
	/// </summary>
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>true if the digital assistant tied changed settings exists.</returns>
	Task<bool> WasChangedAsync(Side side, CancellationToken cancellationToken);

	/// <summary>
	/// Reset digital assistant changed indication flag.
	/// </summary> 
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>true when set was successful.</returns>
	Task<bool> ResetChangedAsync(Side side, CancellationToken cancellationToken);

	/// <summary>
	///     Sets the Actor Settings.
	/// </summary>
	/// <param name="actorSettings">The Actor Settings.</param>
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>task.</returns>
	Task<bool> SetActorSettingsAsync(ActorSettings actorSettings, Side side, CancellationToken cancellationToken);

	/// <summary>
	///     Resets the user configurable feature.
	/// </summary>
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>true when reset was successful.</returns>
	Task<bool> ResetUserConfigurableFeatureAsync(Side side, CancellationToken cancellationToken);

	/// <summary>
	///     Gets the HI type.
	/// </summary>
	/// <param name="side">The side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>HearingInstrumentTypeIdentifierDto.</returns>
	Task<HearingInstrumentTypeIdentifierDto?> GetHiTypeAsync(Side side, CancellationToken cancellationToken);

	/// <summary>
	///     Get the SBSS streaming status.
	/// </summary>
	/// <param name="side">The Side.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>The streaming status.</returns>
	Task<StreamingStatus?> GetStreamingStatusAsync(Side side, CancellationToken cancellationToken);
}
