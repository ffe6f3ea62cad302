/*
 * A thin layer over the chat database service for reading, saving and clearing stored chat
 * messages.
 */
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Services.Interfaces;
using System.Collections.Generic;

namespace Component.Telecare.Chat.Services;

public class ChatLocalDataManager : IChatLocalDataManager
{
    private readonly IChatDatabaseService _chatDatabaseService;

    public ChatLocalDataManager(IChatDatabaseService chatDatabaseService)
    {
        _chatDatabaseService = chatDatabaseService;
    }

    public async System.Threading.Tasks.Task<IList<ChatInformation>> Get() =>
        await _chatDatabaseService.GetChatMessages();

    /// <summary>
    /// Saves messages one at a time in list order and sums the returned counts. Failed saves add 0
    /// and an empty list returns 0; for example, three saves each returning 1 give 3.
    /// </summary>
    public async System.Threading.Tasks.Task<int> Set(IList<ChatInformation> chatMessages)
    {
        var result = 0;
        foreach (var chatMessage in chatMessages)
        {
           result += await _chatDatabaseService.SaveChatMessages(chatMessage);
        }
        return result;
    }

    public async System.Threading.Tasks.Task<int> Set(ChatInformation chatInformation) =>
        await _chatDatabaseService.SaveChatMessages(chatInformation);

    public async System.Threading.Tasks.Task<int> ClearChatInformation() =>
        await _chatDatabaseService.DeleteChatMessages();
}
