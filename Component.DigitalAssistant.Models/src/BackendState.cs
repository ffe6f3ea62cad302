namespace Component.DigitalAssistant.Models;

/// <summary>
/// The chatbot backend's conversation state, kept between chats.
/// </summary>
public class BackendState
{
}
