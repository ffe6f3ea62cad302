/*
 * Contract reporting display density, height, width and a small-device flag as plain synchronous
 * values.
 */
namespace Component.Contracts
{
   public interface IDeviceInformationService
    {
        double GetDeviceMainDisplayDensity();
        double GetDeviceHeight();
        double GetDeviceWidth();
        bool IsSmallDevice();
    }
}
