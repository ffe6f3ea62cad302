/*
 * Reads the left and right serial numbers from configuration and hashes each with ToHashedValue.
 * It then asks the remote data manager for practice information by those hashed values. The remote
 * request receives only the hashed values, and the wrapper it returns is passed back unchanged.
 */
using Component.Telecare.Connection.Models;
using Component.Telecare.Connection.Services.Interfaces;
using Component.Contracts;
using Component.Telecare.Connection.Extensions;

namespace Component.Telecare.Connection.Services
{
    public class PracticeInfoService : IPracticeInfoService
    {
        private readonly Component.Contracts.IConfigurationService _configurationService;
        private readonly IPracticeInfoRemoteDataManager _practiceInfoRemoteDataManager;
        private readonly ILogger<IPracticeInfoService> _logger;

        public PracticeInfoService(Component.Contracts.IConfigurationService configurationService, IPracticeInfoRemoteDataManager practiceInfoRemoteDataManager, ILogger<IPracticeInfoService> logger)
        {
            _configurationService = configurationService;
            _practiceInfoRemoteDataManager = practiceInfoRemoteDataManager;
            _logger = logger;
        }

        /// <summary>
        /// Both serial numbers are hashed before the query is built, so the blank-value rules of
        /// CreateUri apply to the hashed strings.
        /// </summary>
        public async Task<PracticeInfoWrapper> GetHcpInformation()
        {
            _logger.LogTrace(
                $"{LogMessages.TelecareConnectionFlowTrace} {TelecareConnectionWay.ViaSerialNumber}; Method name: GetHCPInformation START; ");
            var leftSerialNumber = await _configurationService.GetConfiguration<string>(ConfigurationKeys.SerialNumberLeft);
            var leftSerialNumberHashed = leftSerialNumber.ToHashedValue();
            var rightSerialNumber = await _configurationService.GetConfiguration<string>(ConfigurationKeys.SerialNumberRight);
            var rightSerialNumberHashed = rightSerialNumber.ToHashedValue();

            _logger.LogInformation($"Telecare Connection Flow: Raw Serial Number Left({leftSerialNumber}) => {leftSerialNumberHashed}, Right({rightSerialNumber}) => {rightSerialNumberHashed}");

            _logger.LogTrace($"{LogMessages.TelecareConnectionFlowTrace} {TelecareConnectionWay.ViaSerialNumber}; Method name: GetHCPInformation END");

            // The END trace is written before this request is sent, so it does not mark completion
            // of the remote call.
            return await _practiceInfoRemoteDataManager.GetAsync(leftSerialNumberHashed, rightSerialNumberHashed);
        }
    }
}
