using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Component.Telecare.Chat.Models;

/// <summary>
/// The kind of a message as the chat backend names it.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum MessageType
{
    Text,
    OutOfOffice,
    DigitalAssistant,
    RemoteTuning
}
