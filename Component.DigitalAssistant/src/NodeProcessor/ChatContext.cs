namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// Chat-wide dialog flags.
/// </summary>
public static class ChatContext
{
    /// <summary>
    /// True once the node being processed has put its question (answers) into the chat.
    /// </summary>
    public static bool IsQuestionNodeSet { get; set; }
}
