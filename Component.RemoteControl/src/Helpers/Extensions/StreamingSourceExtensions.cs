/*
 * Extension that treats every streaming source except NoAudio and Idle as active streaming.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.RemoteControl.Helpers.Extensions;

internal static class StreamingSourceExtensions
{
	public static bool IsStreaming(this StreamingSource source) =>
		source is not StreamingSource.NoAudio and not StreamingSource.Idle;
}
