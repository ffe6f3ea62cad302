using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Http.Model;
using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The chat messages, synchronised between the backend and the local store.
/// </summary>
public interface IChatRepository
{
    /// <summary>
    /// Syncs the page when online and returns every stored message.
    /// </summary>
    Task<ChatInformationWrapper> GetAsync(int pageNumber, int pageSize);

    Task<ChatResponseWrapper> PostMessageAsync(ChatResponse response);

    Task<Response> UpdateChatReadStatusAsync(List<string> messageIds);
}
