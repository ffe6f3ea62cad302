using System;

namespace Component.Telecare.Chat.Models;

/// <summary>
/// A message the wearer sends.
/// </summary>
public class ChatResponse
{
    public string Message { get; set; }

    public MessageType MessageType { get; set; }

    public DateTime CreatedDate { get; set; }
}
