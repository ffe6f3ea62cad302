/*
 * Holds the chat elements of one session and decides on each append whether an element counts as
 * read, based on whether the session is active. Changes reach the outside only through the
 * handler's callbacks: an element appended while the session is active is reported as added; one
 * arriving while suspended fires only the unread notice until Resume marks it read and reports it.
 * Appending a locally sourced element deactivates and reports every suggestion element in the
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Component.Contracts;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.Services.Interfaces;

namespace Component.Telecare.Chat.Services
{
    public class ChatSession : IChatSession
    {
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly ChatSessionHandler _sessionHandler;

        public ChatSession(ChatSessionHandler sessionHandler, IDateTimeProvider dateTimeProvider)
        {
            ChatElementsInSession = new List<ChatElement>();

            _sessionHandler = sessionHandler;
            _dateTimeProvider = dateTimeProvider;
            // Each session gets a new Guid, which Append stamps on every element.
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public IList<ChatElement> ChatElementsInSession { get; private set; }

        public SessionType SessionType
        {
            // The type comes from the first element; an empty session, or a first element whose
            // type is null, gives None.
            get { return ChatElementsInSession.FirstOrDefault()?.SessionType ?? SessionType.None; }
        }

        public bool IsActive { get; private set; }

        public int UnreadMessages
        {
            get
            {
                // Counted anew on each read by scanning the whole list.
                return ChatElementsInSession.Count(x => x.ReadStatus == ReadStatus.Unread);
            }
        }

        public void EnterEmpty()
        {
            // Drops any elements held so far and starts active.
            ChatElementsInSession = new List<ChatElement>();
            IsActive = true;
        }

        public void EnterWithHistory(IEnumerable<ChatElement> history)
        {
            // ToList copies the sequence into a new list, so later appends do not change the
            // caller's collection; the elements themselves are shared.
            ChatElementsInSession = history.ToList();
            IsActive = true;
        }

        /// <summary>
        /// Marks the session active first, so elements appended after this call are treated as
        /// read.
        /// </summary>
        public void Resume()
        {
            IsActive = true;

            // display unread messages
            foreach (var chatElement in ChatElementsInSession)
            {
                if (chatElement.ReadStatus == ReadStatus.Unread)
                {
                    chatElement.ReadStatus = ReadStatus.Read;
                    chatElement.ReadDate = _dateTimeProvider.UtcNow;
                    // Unread elements are reported in list order, each stamped with the current
                    // UTC time.
                    _sessionHandler.ElementAdded(chatElement);
                }
            }
        }

        public void Suspend()
        {
            // Later appends are counted as unread until Resume or an Enter method runs.
            IsActive = false;
        }

        public void Append(ChatElement chatElement)
        {
            // Every element is stamped with this session's Id, whether or not the session is
            // active.
            chatElement.SessionId = Id;

            if (IsActive)
            {
                chatElement.ReadStatus = ReadStatus.Read;
                chatElement.ReadDate = _dateTimeProvider.UtcNow;

                _sessionHandler.ElementAdded(chatElement);
            }
            else
            {
                // The unread callback fires before the element is added to the list, so
                // UnreadMessages read inside it does not yet count the new element.
                _sessionHandler.UnreadMessageArrived();

                chatElement.ReadStatus = ReadStatus.Unread;
            }

            ChatElementsInSession.Add(chatElement);

            // Suggestions are retired only after the element is in the list.
            if (chatElement.Source == ChatElementSource.Local)
            {
                RemoveSuggestionElements();
            }
        }

        private void RemoveSuggestionElements()
        {
            // Where is lazy and does not filter on IsActive, so each call deactivates and reports
            // every suggestion again, including those already retired.
            var suggestionElements = ChatElementsInSession.Where(chatElement => chatElement is SuggestionChatElement);

            foreach (var element in suggestionElements)
            {
                element.IsActive = false;
                _sessionHandler.ElementRemoved(element);
            }
        }
    }
}
