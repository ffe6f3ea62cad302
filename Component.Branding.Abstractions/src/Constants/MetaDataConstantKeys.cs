namespace Component.Branding.Abstractions.Constants
{
    /// <summary>
    /// Keys of the brand metadata.
    /// </summary>
    public static class MetaDataConstantKeys
    {
        public const string RateTheAppiOSId = nameof(RateTheAppiOSId);
        public const string IsDefaultBrand = nameof(IsDefaultBrand);
        public const string LogoImageName = nameof(LogoImageName);
        public const string TelecareBrandDisplayIds = nameof(TelecareBrandDisplayIds);
        public const string SalesMarketMailIds = nameof(SalesMarketMailIds);
        public const string AppStartCountThreshold = nameof(AppStartCountThreshold);
        public const string VolumeStartCountThreshold = nameof(VolumeStartCountThreshold);
    }
}
