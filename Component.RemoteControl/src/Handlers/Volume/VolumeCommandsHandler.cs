/*
 * Sends volume writes to the volume service through the shared exception handler, and opens a
 * debug page after repeated calls.
 */
using Component.RemoteControl.Contracts;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.General;
using ReceiverSide = RENBEVIA.Foundation.Shared.Abstractions.Models.ReceiverSide;

namespace Component.RemoteControl.Handlers.Volume;


internal class VolumeCommandsHandler : IVolumeCommandsHandler
{
	/// <summary>
	/// Number of consecutive OpenDebugPage calls needed before the page opens.
	/// </summary>
	private const int NumberOfTaps = 6;
	private int _debugTaps;
	private readonly IVolumeService _volumeService;
	private readonly IRemoteControlClientHelper _remoteControlClientHelper;
	private readonly IExceptionHandler _exceptionHandler;

	public VolumeCommandsHandler(IVolumeService volumeService, IRemoteControlClientHelper remoteControlClientHelper,
		IExceptionHandler exceptionHandler)
	{
		_volumeService = volumeService;
		_remoteControlClientHelper = remoteControlClientHelper;
		_exceptionHandler = exceptionHandler;
	}

	public async Task<bool> WriteVolumeAsync(int volumeValue, ReceiverSide receiverSide)
	{
		// Stays false when the exception handler absorbs an error, so a failed write reads as
		// unsuccessful.
		var isVolumeUpdateSuccessful = false;
		await _exceptionHandler.SafeHandleHaExceptions(async () =>
		{
			// No cancellation token is passed, so the write cannot be cancelled from here.
			isVolumeUpdateSuccessful = await _volumeService.WriteAsync(volumeValue, receiverSide, CancellationToken.None);
		}, nameof(WriteVolumeAsync));

		return isVolumeUpdateSuccessful;
	}

    /// <summary>
    /// Each call adds one tap. On the sixth tap the page opens and the counter returns to zero, so
    /// six more calls are needed to open it again.
    /// </summary>
    public async Task OpenDebugPage()
    {
        _debugTaps++;
        if (_debugTaps == NumberOfTaps)
        {
            await _remoteControlClientHelper.OpenDebugPage();
            _debugTaps = 0;
        }
    }
}
