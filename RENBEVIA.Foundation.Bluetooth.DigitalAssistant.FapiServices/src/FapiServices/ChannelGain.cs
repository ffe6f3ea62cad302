/*
 * Builds the channel-gain part of a digital assistant's context information for one program, in
 * two steps over the same list of service contracts. AddContextInformationRequest queues three
 * gain reads on a request generator, and AddContextInformationResult later reads the answers from
 * a setting viewer into a DigitalAssistantContextInformationDto. Both methods find the gain
 * service's contract and pick the versioned service type from its major and minor version with the
 * same mapping, so the viewer read matches the service the request was built for. Versions 3.1,
 * 3.3, 3.4 and 4.0 have their own types, and any other version uses the 5.1 types.
 */
namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    using RENBEVIA.Foundation.Locator.Basic;
    using RENBEVIA.Foundation.Shared.Abstractions;
    using RENBEVIA.Foundation.Logger;
    using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions;
    using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
    using DORVINIX.SAT.Fitting.Da.FapiFramework.Contracts;
    using FapiAccessLayer.Abstractions;
    using FapiProtocol.Core.Contracts;
    using System.Linq;
    using System.Collections.Generic;
    using FapiAccessLayer.ProductFapiConfiguration.ChannelGain;
    using FapiAccessLayer.ProductFapiService.ChannelGain;

    /// <summary>
    /// Exported as the IChannelGain implementation; it has no fields, so each call depends only on
    /// its arguments.
    /// </summary>
    [Export(typeof(IChannelGain))]
    internal class ChannelGain : IChannelGain
    {
        /// <summary>
        /// Queues the gain limit offsets, physical gains and broadband gain limit reads for
        /// programId, unless no contract carries the gain service's Id.
        /// </summary>
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator, int programId)
        {
            // Copied to an array because the contracts are enumerated twice, once to test for the
            // service and once to fetch its version.
            var enumerableContracts = contracts.ToArray();

            // An empty contract list also ends up here, since All is true for no elements, so
            // nothing is queued and only a log message is written.
            if (enumerableContracts.All(x => x.Id != (uint)Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

             // Single throws if two contracts share the service Id, so the list must hold at most
             // one gain contract.
             var gainVersion = enumerableContracts.Single(x => x.Id == (uint)Service.Id).Version;
            // Example: version 3.3 takes the Communication_3_3 branch, while 3.2, 4.1 or 6.0 match
            // no case and fall through to the 5.1 call after the switch.
            switch (gainVersion.Major)
            {
                case 3:
                    switch(gainVersion.Minor)
                    {
                        case 1:
                            // Each call returns the selected service, so the three reads are
                            // chained onto the same request in this order.
                            fapiRequestGenerator.SelectService<Communication_3_1>().GetGainLimitOffsets(programId).GetPhysicalGains(programId).GetBroadbandGainLimit(programId);
                            return;
                        case 3:
                            fapiRequestGenerator.SelectService<Communication_3_3>().GetGainLimitOffsets(programId).GetPhysicalGains(programId).GetBroadbandGainLimit(programId);
                            return;
                        case 4:
                            fapiRequestGenerator.SelectService<Communication_3_4>().GetGainLimitOffsets(programId).GetPhysicalGains(programId).GetBroadbandGainLimit(programId);
                            return;
                    }
                    // Reached only for a major version 3 with an unlisted minor, leaving the 5.1
                    // default to build the request.
                    break;
                case 4:
                    switch(gainVersion.Minor)
                    {
                        case 0:
                            fapiRequestGenerator.SelectService<Communication_4_0>().GetGainLimitOffsets(programId).GetPhysicalGains(programId).GetBroadbandGainLimit(programId);
                            return;
                    }
                    break;
            }

            // Revert to vector 5.1 by default without checking revision.
            fapiRequestGenerator.SelectService<Communication_5_1>().GetGainLimitOffsets(programId).GetPhysicalGains(programId).GetBroadbandGainLimit(programId);
        }

        /// <summary>
        /// Fills GainLimitOffsets, PhysicalGains and BroadbandGainLimit on the DTO from the answers
        /// for programId, using the same contract check and version mapping as the request method.
        /// </summary>
        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext, int programId)
        {
            var enumerableContracts = contracts.ToArray();

            if (enumerableContracts.All(x => x.Id != (uint)Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            var gainVersion = enumerableContracts.Single(x => x.Id == (uint)Service.Id).Version;

            switch (gainVersion.Major)
            {
                case 3:
                    switch(gainVersion.Minor)
                    {
                        case 1:
                            // Each element's ID is cast to int here and then to uint inside
                            // CreateGainValueCollection before it becomes a GainValue.
                            digitalAssistantContext.GainLimitOffsets = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_3_1>().GainLimitOffsets.GetElements(programId).Select(x => (int)x.ID));
                            digitalAssistantContext.PhysicalGains = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_3_1>().PhysicalGains.GetElements(programId).Select(x => (int)x.ID));
                            // The broadband limit is a single value per program, so its ID is cast
                            // straight to uint rather than going through the collection helper.
                            digitalAssistantContext.BroadbandGainLimit = GainValue.Create((uint)settingsViewer.SelectService<SettingViewer_3_1>().BroadbandGainLimit.GetValueInProgram(programId).ID);
                            return;
                        case 3:
                            digitalAssistantContext.GainLimitOffsets = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_3_3>().GainLimitOffsets.GetElements(programId).Select(x => (int)x.ID));
                            digitalAssistantContext.PhysicalGains = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_3_3>().PhysicalGains.GetElements(programId).Select(x => (int)x.ID));
                            digitalAssistantContext.BroadbandGainLimit = GainValue.Create((uint)settingsViewer.SelectService<SettingViewer_3_3>().BroadbandGainLimit.GetValueInProgram(programId).ID);
                            return;
                        case 4:
                            digitalAssistantContext.GainLimitOffsets = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_3_4>().GainLimitOffsets.GetElements(programId).Select(x => (int)x.ID));
                            digitalAssistantContext.PhysicalGains = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_3_4>().PhysicalGains.GetElements(programId).Select(x => (int)x.ID));
                            digitalAssistantContext.BroadbandGainLimit = GainValue.Create((uint)settingsViewer.SelectService<SettingViewer_3_4>().BroadbandGainLimit.GetValueInProgram(programId).ID);
                            return;
                    }
                    break;
                case 4:
                    switch(gainVersion.Minor)
                    {
                        case 0:
                            digitalAssistantContext.GainLimitOffsets = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_4_0>().GainLimitOffsets.GetElements(programId).Select(x => (int)x.ID));
                            digitalAssistantContext.PhysicalGains = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_4_0>().PhysicalGains.GetElements(programId).Select(x => (int)x.ID));
                            digitalAssistantContext.BroadbandGainLimit = GainValue.Create((uint)settingsViewer.SelectService<SettingViewer_4_0>().BroadbandGainLimit.GetValueInProgram(programId).ID);
                            return;
                    }
                    break;
            }

            // Revert to vector 5.1 by default without checking revision.
            digitalAssistantContext.GainLimitOffsets = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_5_1>().GainLimitOffsets.GetElements(programId).Select(x => (int)x.ID));
            digitalAssistantContext.PhysicalGains = CreateGainValueCollection(settingsViewer.SelectService<SettingViewer_5_1>().PhysicalGains.GetElements(programId).Select(x => (int)x.ID));
            digitalAssistantContext.BroadbandGainLimit = GainValue.Create((uint)settingsViewer.SelectService<SettingViewer_5_1>().BroadbandGainLimit.GetValueInProgram(programId).ID);
        }

        /// <summary>
        /// Turns the answer IDs into GainValue objects in their original order; an empty input
        /// gives an empty list.
        /// </summary>
        private List<GainValue> CreateGainValueCollection(IEnumerable<int> answerValues)
        {
            var result = new List<GainValue>();
            var intValues = answerValues.ToArray();

            for(var i = 0; i < intValues.Length; ++i)
            {
                // In C#'s default unchecked context a negative value wraps around, so -1 becomes
                // 4294967295.
                var temp = (uint)intValues.ElementAt(i);
                result.Add(GainValue.Create(temp));
            }

            return result;
        }
    }
}
