namespace Component.Branding.Abstractions.Constants
{
    /// <summary>
    /// Names of the features a brand switches on or off.
    /// </summary>
    public static class ToggleFeatureConstantKeys
    {
        public const string IsRunDevice = nameof(IsRunDevice);
        public const string IsSoundBalanceEnabled = nameof(IsSoundBalanceEnabled);
        public const string ShowBrandSelectionPage = nameof(ShowBrandSelectionPage);
        public const string CeMarking = nameof(CeMarking);
        public const string UserCanDecoupleVolumeSlider = nameof(UserCanDecoupleVolumeSlider);
        public const string SendLogs = nameof(SendLogs);
        public const string HandsFree = nameof(HandsFree);
        public const string CallControl = nameof(CallControl);
        public const string UserGuide = nameof(UserGuide);
        public const string UserRatingRequest = nameof(UserRatingRequest);
        public const string TinnitusControlWaves = nameof(TinnitusControlWaves);
        public const string SoundBalanceControlWaves = nameof(SoundBalanceControlWaves);
        public const string Telecare = nameof(Telecare);
        public const string QRCode = nameof(QRCode);
        public const string BluetoothPairing = nameof(BluetoothPairing);
        public const string ShowSetupSelectionPage = nameof(ShowSetupSelectionPage);
        public const string ForegroundService = nameof(ForegroundService);
        public const string StreamingControlWaves = nameof(StreamingControlWaves);
        public const string ZoomAndRelax = nameof(ZoomAndRelax);
        public const string Wellbeing = nameof(Wellbeing);
        public const string DigitalAssistant = nameof(DigitalAssistant);
        public const string UnBrandedPrivateLabel = nameof(UnBrandedPrivateLabel);
        public const string VibeLogin = nameof(VibeLogin);
    }
}
