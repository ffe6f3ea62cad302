/*
 * Decides whether the hearing aid has been swapped by comparing serial numbers. A non-null serial
 * from configuration is compared directly; otherwise it falls back to the serial on the last
 * stored Fitbit package.
 */
using System.Threading.Tasks;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.Processing.Services;

namespace Component.Wellbeing.Data.DeviceReadout.Services
{
    public class HearingAidChangeService : IHearingAidChangeService
    {
        private readonly IFitbitPackageRepository _fitbitPackageRepository;

        public HearingAidChangeService(IFitbitPackageRepository fitbitPackageRepository)
        {
            _fitbitPackageRepository = fitbitPackageRepository;
        }

        public async Task<bool> HearingAidHasChanged(string previousSerialNumberFromConfig, string newSerialNumber)
        {
            // For example, previous "A" and new "B" returns true; with previous null and no stored
            // package, it returns false.
            if (previousSerialNumberFromConfig != null)
            {
                return previousSerialNumberFromConfig !=
                       newSerialNumber;
            }

            // The last package is looked up using the local time zone.
            FitbitPackage lastPacket = await _fitbitPackageRepository.GetLastPackage(System.TimeZoneInfo.Local);

            return lastPacket != null && lastPacket.HearingAidSerialNumber != newSerialNumber;

        }
    }
}
