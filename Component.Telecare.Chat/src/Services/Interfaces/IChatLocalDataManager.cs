using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The chat messages kept on the phone.
/// </summary>
public interface IChatLocalDataManager
{
    Task<IList<ChatInformation>> Get();

    Task<int> Set(IList<ChatInformation> chatMessages);

    Task<int> Set(ChatInformation chatInformation);

    Task<int> ClearChatInformation();
}
