/*
 * Contract for opening the Bluetooth or internet settings pages.
 */
namespace Component.HaDataProvider.Services
{
    public interface ISettingPageService
    {
        void OpenBluetoothSettingPage();

        void OpenInternetSettingPage();
    }
}
