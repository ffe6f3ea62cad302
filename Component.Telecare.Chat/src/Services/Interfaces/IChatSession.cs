using System;
using System.Collections.Generic;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Models.ChatElement;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// One chat session and the read state of its elements.
/// </summary>
public interface IChatSession
{
    Guid Id { get; set; }

    IList<ChatElement> ChatElementsInSession { get; }

    SessionType SessionType { get; }

    bool IsActive { get; }

    int UnreadMessages { get; }

    void EnterEmpty();

    void EnterWithHistory(IEnumerable<ChatElement> history);

    void Resume();

    void Suspend();

    void Append(ChatElement chatElement);
}
