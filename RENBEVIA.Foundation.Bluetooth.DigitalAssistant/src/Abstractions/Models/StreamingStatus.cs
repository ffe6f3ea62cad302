namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;

/// <summary>
/// StreamingStatus.
/// </summary>
public class StreamingStatus
{
	/// <summary>
	///     gets or sets a value indicating whether Access to SBSS streaming is enabled.
	/// </summary>
	public bool IsSbssEnabled { get; set; }

	/// <summary>
	///     gets or sets the streaming source.
	/// </summary>
	public ActiveStreamedSource StreamingSource { get; set; }

	/// <summary>
	///     gets or sets the last streaming source.
	/// </summary>
	public ActiveStreamedSource LastStreamingSource { get; set; }

	/// <summary>
	///     gets or sets the time since last streaming.
	/// </summary>
	public uint TimeSinceLastStreaming { get; set; }

	/// <inheritdoc/>
	public override string ToString()
	{
		// The " seconds" suffix is text in this string only. Nothing in this type enforces that
		// TimeSinceLastStreaming is actually stored in seconds.
		return $"StreamingStatus: IsSbssEnabled={this.IsSbssEnabled}, " +
			$"StreamingSource={this.StreamingSource}, " +
			$"LastStreamingSource={this.LastStreamingSource}, " +
			$"TimeSinceLastStreaming={this.TimeSinceLastStreaming} seconds";
	}
}
