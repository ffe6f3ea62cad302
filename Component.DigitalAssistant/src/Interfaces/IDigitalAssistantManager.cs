using Component.DigitalAssistant.Wrapper.Model;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The assistant's hearing-aid data beyond the chat.
/// </summary>
public interface IDigitalAssistantManager
{
    Task<Result<FitPacketInformation>> GetDigitalAssistantFitPacketInformationAsync();
}
