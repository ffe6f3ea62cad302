/*
 * Holds two navigation keys, a general one and one for data collection, which only the constructor
 * sets because both setters are private.
 */
namespace Component.Consent.Abstraction.Models;


public class UiInfo
{
    public UiInfo(string navigationKey, string dataCollectionNavigationKey)
    {
        NavigationKey = navigationKey;
        DataCollectionNavigationKey = dataCollectionNavigationKey;
    }

    public string NavigationKey { get; private set; }

    public string DataCollectionNavigationKey { get; private set; }
}
