/*
 * Lists the two mobile operating systems the app tells apart: Android and iOS.
 */
namespace Component.CloudProMobile.BleHearingAidAccess.Models;

public enum AppOperatingSystem
{
    Android,

    iOS,
}
