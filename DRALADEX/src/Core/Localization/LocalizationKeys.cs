namespace DRALADEX.Core.Localization;

/// <summary>
/// Keys of the app's texts; the texts come from the localization service.
/// </summary>
public static class LocalizationKeys
{
    public static readonly string AndroidBluetoothPageRebootHi = "Android_Bluetooth_Page_Reboot_Hi";
    public static readonly string BluetoothPermissionNotGranted = "Bluetooth_Permission_Not_Granted";
    public static readonly string BluetoothPermissionNotGrantedTitle = "Bluetooth_Permission_Not_Granted_Title";
    public static readonly string DirectRemoteFittingPushNotificationBody = "Direct_Remote_Fitting_Push_Notification_Body";
    public static readonly string DirectRemoteFittingPushNotificationTitle = "Direct_Remote_Fitting_Push_Notification_Title";
    public static readonly string EnableLocation = "Enable_Location";
    public static readonly string EnableLocationTitle = "Enable_Location_Title";
    public static readonly string GooglePlayServicesErrorMessage = "Google_Play_Services_Error_Message";
    public static readonly string LocationPermissionDoNotAskAgain = "Location_Permission_Do_Not_Ask_Again";
    public static readonly string LocationPermissionDoNotAskAgainTitle = "Location_Permission_Do_Not_Ask_Again_Title";
    public static readonly string LocationPermissionNotGranted = "Location_Permission_Not_Granted";
    public static readonly string LocationPermissionNotGrantedTitle = "Location_Permission_Not_Granted_Title";
    public static readonly string LocationServicesNotEnabled = "Location_Services_Not_Enabled";
    public static readonly string LocationServicesNotEnabledTitle = "Location_Services_Not_Enabled_Title";
}
