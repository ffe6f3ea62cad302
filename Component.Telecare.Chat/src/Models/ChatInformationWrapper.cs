using System.Collections.Generic;
using Component.Http.Services.HttpManager;

namespace Component.Telecare.Chat.Models;

/// <summary>
/// Chat messages with the state of the call that fetched them.
/// </summary>
public class ChatInformationWrapper
{
    public ChatInformationWrapper(IList<ChatInformation> chatMessages, HttpOperationResultState resultState, string message)
    {
        ChatMessages = chatMessages;
        ResultState = resultState;
        Message = message;
    }

    public IList<ChatInformation> ChatMessages { get; }

    public HttpOperationResultState ResultState { get; }

    public string Message { get; }
}
