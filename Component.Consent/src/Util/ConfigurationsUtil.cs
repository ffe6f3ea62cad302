/*
 * Builds a lookup from each supported feature name to a configuration instance, found by
 * reflection over this assembly's types in one namespace.
 */
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Models;

namespace Component.Consent.Util;

public static class ConfigurationsUtil
{
    public static IDictionary<string, IConsentConfiguration> AllConfigurations
    {
        get
        {
            // Rebuilt on every read of the property, so each access creates fresh configuration
            // instances.
            var configurations = new Dictionary<string, IConsentConfiguration>();
            foreach (var type in typeof(ConfigurationsUtil).Assembly.GetTypes()
                         .Where(type => type.Namespace == "Component.Consent.Configurations" &&
                                        typeof(IConsentConfiguration).IsAssignableFrom(type)))
            {
                // Each matching type needs a public parameterless constructor.
                var configurationInstance = (IConsentConfiguration)Activator.CreateInstance(type)!;
                // Add throws if two configurations claim the same feature, so feature names must
                // be unique across them.
                Array.ForEach(configurationInstance.FeaturesSupported,
                              f => configurations.Add(f, configurationInstance));
            }

            return configurations;
        }
    }
}
