/*
 * Declares configuration keys scoped to the Telecare.Chat service, each built from that service
 * name, its own member name and a default value.
 */
using System.Diagnostics.CodeAnalysis;
using Component.Contracts.Models;

namespace Component.Telecare.Chat;

public static class ConfigurationKeys
{
    private const string ServiceName = "Telecare.Chat";
    private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName) => new (ServiceName, configName, default!);

    public static readonly ConfigurationKey<bool> ShouldUpdateTelecareChatMessages = CreateConfigurationKey<bool>(nameof(ShouldUpdateTelecareChatMessages));
}
