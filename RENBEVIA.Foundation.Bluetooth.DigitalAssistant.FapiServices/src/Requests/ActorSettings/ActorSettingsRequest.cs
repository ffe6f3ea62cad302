/*
 * Builds one permanent-setting request that writes the given actor settings by letting five
 * per-service helpers each add their part to a shared request generator. The contracts are turned
 * into an array once and passed to every helper, which decides from them what to add. The
 * generator is serialized only after all five helpers have run.
 */
using System.Collections.Generic;
using System.Linq;
using Models = Component.DigitalAssistant.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.BasicDataServices;
using FapiProtocol.Core.Contracts;
using Newtonsoft.Json;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Requests.ActorSettings;

class ActorSettingsRequest : IActorSettingsRequest
{
    /// <summary>
    /// Helpers are injected once and used on every call; the class keeps no other state.
    /// </summary>
    private readonly IAuxMode _auxMode;
    private readonly IClassBasedFrequencyShaping _classBasedFrequencyShaping;
    private readonly INaturalFocus _naturalFocus;
    private readonly IOwnVoiceDetection _ownVoiceDetection;
    private readonly ISignalRouting _signalRouting;

    public ActorSettingsRequest(IAuxMode auxMode, IClassBasedFrequencyShaping classBasedFrequencyShaping, 
        INaturalFocus naturalFocus, IOwnVoiceDetection ownVoiceStrength, ISignalRouting signalRouting)
    {
        _auxMode = auxMode;
        _classBasedFrequencyShaping = classBasedFrequencyShaping;
        _naturalFocus = naturalFocus;
        _ownVoiceDetection = ownVoiceStrength;
        _signalRouting = signalRouting;
    }

    public DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts.FapiRequest GetRequest(Models.ActorSettings actorSettings, IEnumerable<IFapiContract> fapiContracts, IFapiRequestGeneratorFactory fapiRequestGeneratorFactory)
    {
        // One generator collects the additions of all five helpers; they must share it so the
        // result is a single request.
        var fapiRequestGenerator = fapiRequestGeneratorFactory.Create().AsPermanentSetting();

        var fapiContractsArray = fapiContracts as IFapiContract[] ?? fapiContracts.ToArray();
        // used JsonSerializerSettings to exclude NULL values in JSON
        Log.Message($"Actor Settings to write to HA's. {JsonConvert.SerializeObject(actorSettings, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore })}");
        _auxMode.AddActorSettingsRequest(actorSettings, fapiContractsArray, fapiRequestGenerator);
        _classBasedFrequencyShaping.AddActorSettingsRequest(actorSettings, fapiContractsArray, fapiRequestGenerator);
        _naturalFocus.AddActorSettingsRequest(actorSettings, fapiContractsArray, fapiRequestGenerator);
        _ownVoiceDetection.AddActorSettingsRequest(actorSettings, fapiContractsArray, fapiRequestGenerator);
        _signalRouting.AddActorSettingsRequest(actorSettings, fapiContractsArray, fapiRequestGenerator);

        // The returned request holds whatever the helpers added, in a single serialized form.
        return fapiRequestGenerator.SerializeFapiCommunicationRequest();
    }
}
