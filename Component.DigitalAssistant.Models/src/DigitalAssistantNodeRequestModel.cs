namespace Component.DigitalAssistant.Models;

/// <summary>
/// What the dialog backend is asked for: language, versions, hearing-aid types, cached ETag and start node.
/// </summary>
public class DigitalAssistantNodeRequestModel
{
	public string Language { get; set; }

	public string AppVersion { get; set; }

	public string LeftHiTypeUri { get; set; }

	public string RightHiTypeUri { get; set; }

	public string Etag { get; set; }

	public string HAFirmwareVersion { get; set; }

	public string BeginingNode { get; set; }

	public StreamingSource StreamingSource { get; set; }

	/// <summary>
	/// True when neither hearing aid's type is known.
	/// </summary>
	public bool IsHiDataUnAvailable()
	{
		return string.IsNullOrEmpty(LeftHiTypeUri) && string.IsNullOrEmpty(RightHiTypeUri);
	}

	public override string ToString()
	{
		return $"{Language} {AppVersion} {LeftHiTypeUri} {RightHiTypeUri} {Etag} {HAFirmwareVersion} {BeginingNode} {StreamingSource}";
	}
}
