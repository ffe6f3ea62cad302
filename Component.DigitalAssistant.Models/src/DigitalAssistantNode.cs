namespace Component.DigitalAssistant.Models;

/// <summary>
/// One node of the dialog graph: what the assistant says, the answers the user can pick (the
/// children's selection texts) and, on a solution node, the settings to write to the hearing aid.
/// </summary>
public class DigitalAssistantNode
{
	/// <summary>
	/// Node name; the dialog root has none.
	/// </summary>
	public string Name { get; set; }

	/// <summary>
	/// The answer text that leads from the parent to this node.
	/// </summary>
	public string SelectionText { get; set; }

	/// <summary>
	/// What the assistant says when the node is processed.
	/// </summary>
	public string Message { get; set; }

	/// <summary>
	/// The nodes the user can go on to.
	/// </summary>
	public List<DigitalAssistantNode> Children { get; set; } = new();

	/// <summary>
	/// Settings a solution node writes to the hearing aid; null on other nodes.
	/// </summary>
	public ActorSettings Solution { get; set; }

	/// <summary>
	/// Whether a failed conversation may restart from this node.
	/// </summary>
	public bool IsRetryPoint { get; set; }

	/// <summary>
	/// Where a help node leads in the app; null when it stays in the chat.
	/// </summary>
	public object NavigationParam { get; set; }

	/// <summary>
	/// Whether the node asks about audio streaming.
	/// </summary>
	public bool AudioStreamingNode { get; set; }

	/// <summary>
	/// Node state, e.g. the chat style under "Style".
	/// </summary>
	public Dictionary<string, string> State { get; set; } = new();

	/// <summary>
	/// When the node was last processed; chat elements from then on belong to it.
	/// </summary>
	public DateTime ProcessTime { get; set; }
}
