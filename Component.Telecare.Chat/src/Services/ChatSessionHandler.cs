/*
 * Bundles the three callbacks ChatSession calls: one when an element is shown, one when an element
 * is withdrawn and one when a message arrives while the session is inactive.
 */
using System;
using Component.Telecare.Chat.Models.ChatElement;

namespace Component.Telecare.Chat.Services
{
    public class ChatSessionHandler
    {
        public ChatSessionHandler(Action<ChatElement> elementAdded, Action<ChatElement> elementRemoved, Action unreadMessageArrived)
        {
            ElementAdded = elementAdded;
            ElementRemoved = elementRemoved;
            UnreadMessageArrived = unreadMessageArrived;
        }

        public Action<ChatElement> ElementAdded { get; }

        public Action<ChatElement> ElementRemoved { get; }

        public Action UnreadMessageArrived { get; }
    }
}
