/*
 * Reads the experience level from the fitting parameters service, picking the protocol type that
 * matches the device's contract version. The request method queues the read, and the result method
 * copies the level's name into the shared context DTO. Both methods use the same version rule: 4.0
 * uses the 4_0 types, 5.0 uses the 5_0 types, and every other version uses the 5_1 types. If the
 * service id is missing from the contracts, both methods log a message and do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService;
using FapiAccessLayer.ProductFapiService.FittingParameters;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;
using FittingParametersService = FapiAccessLayer.ProductFapiService.FittingParameters.Service;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Stateless, like the digital assistant service class; the contracts and the generator or
    /// viewer come in with each call.
    /// </summary>
    internal class FittingParameters : IFittingParameters
    {
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != FittingParametersService.Id))
            {
                Log.Message($"{FittingParametersService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == FittingParametersService.Id);

            var version = settingsContract.Version;
            // The nested switches pick exact major.minor pairs. An inner case returns, while a
            // break leaves the outer switch and drops through to the 5_1 fallback at the end.
            switch (version.Major)
            {
                case 4:
                {
                    switch (version.Minor)
                    {
                        case 0:
                        {
                            fapiRequestGenerator.SelectService<Communication_4_0>()
                                .GetExperienceLevel();
                            return;
                        }
                    }

                    // Reached for a 4.x version other than 4.0, for example 4.2, which is then
                    // handled by the 5_1 fallback.
                    break;
                }

                case 5:
                {
                    switch (version.Minor)
                    {
                        case 0:
                        {
                            fapiRequestGenerator.SelectService<Communication_5_0>()
                                .GetExperienceLevel();
                            return;
                        }
                    }

                    break;
                }
            }

            // Fallback for every version that is not 4.0 or 5.0, for example 3.1, 5.2 or 6.0.
            fapiRequestGenerator.SelectService<Communication_5_1>()
                .GetExperienceLevel();
        }

        /// <summary>
        /// Must choose the same numbered viewer as the request method chose for the communication
        /// type, because its switch repeats the same version rule. A change to one switch needs the
        /// same change in the other.
        /// </summary>
        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != FittingParametersService.Id))
            {
                Log.Message($"{FittingParametersService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == FittingParametersService.Id);

            var version = settingsContract.Version;
            switch (version.Major)
            {
                case 4:
                {
                    switch (version.Minor)
                    {
                        case 0:
                        {
                            // Stores the Name of the experience level value, not the value itself,
                            // on the DTO.
                            digitalAssistantContext.ExperienceLevel = settingsViewer.SelectService<SettingViewer_4_0>()
                                .ExperienceLevel.Value.Name;
                            return;
                        }
                    }

                    break;
                }

                case 5:
                {
                    switch (version.Minor)
                    {
                        case 0:
                        {
                            digitalAssistantContext.ExperienceLevel = settingsViewer.SelectService<SettingViewer_5_0>()
                                .ExperienceLevel.Value.Name;
                            return;
                        }
                    }

                    break;
                }
            }

            // The same fallback as in the request method, so versions other than 4.0 and 5.0 read
            // through SettingViewer_5_1.
            digitalAssistantContext.ExperienceLevel = settingsViewer.SelectService<SettingViewer_5_1>()
                .ExperienceLevel.Value.Name;
        }
    }
}
