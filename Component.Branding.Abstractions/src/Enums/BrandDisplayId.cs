namespace Component.Branding.Abstractions.Enums
{
    /// <summary>
    /// How a brand presents itself to the cloud services.
    /// </summary>
    public enum BrandDisplayId
    {
        Generic,
        Evvidor,
        DraveniaCloud,
        ZalvovioCloud
    }
}
