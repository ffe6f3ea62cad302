/*
 * Names the permissions that can be checked or requested.
 */
namespace Component.Permission.Abstractions.Enums;

public enum PermissionType
{
    Camera = 0,
    Location = 1,
    Microphone = 2,
    Storage = 3,
    PhoneState = 4,
    Activity = 5,
    Bluetooth = 6,
    StorageWrite = 7,
    Notifications = 8,
    /// <summary>
    /// Members from here on are aliases that reuse earlier values, so each compares equal to its
    /// target.
    /// </summary>
    StorageRead = Storage,
    Phone = PhoneState,
    PhoneCallState = PhoneState,
    BlueTooth = Bluetooth,
    CameraPlugin = Camera,
    LocationWhenInUse = Location
}
