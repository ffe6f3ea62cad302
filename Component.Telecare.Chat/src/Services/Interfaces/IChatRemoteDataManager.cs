using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Http.Model;
using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The chat backend's calls.
/// </summary>
public interface IChatRemoteDataManager
{
    /// <summary>
    /// One page of messages, oldest first.
    /// </summary>
    Task<ChatInformationWrapper> GetAsync(int pageNumber, int pageSize);

    Task<ChatResponseWrapper> PostUserMessageAsync(ChatResponse response);

    Task<Response> UpdateChatReadStatusAsync(List<string> messageIds);
}
