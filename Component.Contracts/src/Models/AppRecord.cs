namespace Component.Contracts.Models
{
    /// <summary>
    /// The app records (product lines) the app is built for, in alphabetical order; a brand's
    /// BrandInfo.AppRecord number selects one.
    /// </summary>
    public enum AppRecord
    {
        Beltone,
        Evvidor,
        Interton,
        Olympus,
        Resound,
        Tru
    }
}
