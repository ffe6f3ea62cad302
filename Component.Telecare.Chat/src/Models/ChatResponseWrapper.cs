using Component.Http.Model;

namespace Component.Telecare.Chat.Models;

/// <summary>
/// The outcome of sending a message.
/// </summary>
public class ChatResponseWrapper
{
    public Response<ChatResponse> PostModelResult { get; set; }
}
