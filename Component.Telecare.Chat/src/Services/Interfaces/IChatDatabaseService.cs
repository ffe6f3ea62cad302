using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The chat table of the app's database.
/// </summary>
public interface IChatDatabaseService
{
    Task<IList<ChatInformation>> GetChatMessages();

    Task<int> SaveChatMessages(ChatInformation chatInformation);

    Task<int> DeleteChatMessages();
}
