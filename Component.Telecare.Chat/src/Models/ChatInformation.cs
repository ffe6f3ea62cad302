using System;
using Component.Telecare.Chat.Enums;
using SQLite;

namespace Component.Telecare.Chat.Models;

/// <summary>
/// A chat message as the backend sends it and as the local store keeps it; the store keeps the type
/// and the payload as JSON text.
/// </summary>
public class ChatInformation
{
    [PrimaryKey]
    public string Id { get; set; }

    public string Message { get; set; }

    public DateTime CreateDate { get; set; }

    [Ignore]
    public ChatElementType MessageType { get; set; }

    public string MessageTypeJson { get; set; }

    [Ignore]
    public ChatPayload Payload { get; set; }

    public string PayloadJson { get; set; }

    public string MessageOrigin { get; set; }

    public DateTime? ReadOnDate { get; set; }
}
