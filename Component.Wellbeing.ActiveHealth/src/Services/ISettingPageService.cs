/*
 * A single synchronous call that opens the Bluetooth settings page.
 */
namespace Component.Wellbeing.ActiveHealth.Services
{
    public interface ISettingPageService
    {
        void OpenBluetoothSettingPage();
    }
}
