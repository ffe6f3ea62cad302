using Component.HearingAidSimulation.Abstraction;
using Component.DigitalAssistant.Models;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Extension;

/// <summary>
/// This extension implements the IDigitalAssistantExtension interface and
/// thus enables to change and read the contextual information of the hearing
/// instruments.
/// </summary>
/// <remarks>
/// Instead of creating a new instance, the static function <see cref="GetInstance"/> 
/// has to be used to create and retrieve a singleton instance.
/// </remarks>
internal class FakeDigitalAssistantExtension : IDigitalAssistantExtension
{
    /// <summary>
    /// Read by GetHiTypeAsync to reach the discovery information extension, and passed to
    /// FakeDaContextDto.CreateAsync when a side's context is first built.
    /// </summary>
    private readonly IFakeBleHearingSystem _hearingSystem;

    /// <summary>
    /// Source of every per-side value this class reports, including the fields copied into the
    /// cached context objects.
    /// </summary>
    private readonly IDigitalAssistantRepository _repository;

    /// <summary>
    /// Stays null until GetContextInformationAsync or SetActorSettingsAsync is first called for the
    /// left side.
    /// </summary>
    private FakeDaContextDto _leftContextDto;

    private FakeDaContextDto _rightContextDto;

    /// <summary>
    /// Process-wide single instance; every caller shares it and the per-side contexts it caches.
    /// </summary>
    private static FakeDigitalAssistantExtension _instance;

    /// <summary>
    /// This function is used to create and retrieve the singleton instance of 
    /// the <see cref="FakeDigitalAssistantExtension"/> class.
    /// </summary>
    /// <param name="hearingSystem">
    /// Hearing system where the extension belongs to.
    /// </param>
    /// <returns>
    /// Returns the instance of the <see cref="FakeDigitalAssistantExtension"/> class.
    /// </returns>
    public static FakeDigitalAssistantExtension GetInstance(
        IFakeBleHearingSystem hearingSystem,
        IDigitalAssistantRepository repository)
    {
        // The check is not synchronized, so two threads arriving together can each construct an
        // instance and the last write wins.
        if (_instance == null)
        {
            // Only the arguments of the very first call are kept; later calls get this instance
            // even when they pass a different hearing system or repository.
            _instance = new FakeDigitalAssistantExtension(
                hearingSystem, 
                repository);
        }
        return _instance;
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="FakeDigitalAssistantExtension"/>
    /// from being created.
    /// </summary>
    /// <param name="hearingSystem">
    /// Hearing system where the extension belongs to.
    /// </param>
    private FakeDigitalAssistantExtension(
        IFakeBleHearingSystem hearingSystem,
        IDigitalAssistantRepository repository)
    {
        _hearingSystem = hearingSystem;
        _repository = repository;

        // Both contexts start unset and are built lazily per side on the first context read.
        _leftContextDto = null;
        _rightContextDto = null;
    }

    /// <summary>
    /// Returns a DigitalAssistantContextInformationDto instance based on the
    /// provided side and program
    /// </summary>
    /// <param name="side">The side of the hearing instruments (left, right or binaural)</param>
    /// <param name="programId">The id of the program (1 - 4, not used)</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns>
    /// A task that represents the asynchronous read operation. The value of the
    /// task contains the DigitalAssistantContextInformationDto instance.
    /// </returns>
    public async Task<DigitalAssistantContextInformationDto> GetContextInformationAsync(
        Side side, int programId, CancellationToken cancellationToken)
    {
        DigitalAssistantEntity digitalAssistantEntity;

        // Only the left and right sides are handled; any other value, including a binaural
        // request, throws InvalidSideException.
        switch (side)
        {
            case Side.Left:
                // The entity is read on every call, not only on the first, so the mutable fields
                // below always reflect the repository's current state.
                digitalAssistantEntity =
                    await _repository.GetDigitalAssistantEntity(side);

                // The context is built once per side and then reused, so later calls return the
                // same object with refreshed fields.
                if (_leftContextDto == null)
                {
                    _leftContextDto =
                        await FakeDaContextDto.CreateAsync(
                            _hearingSystem, side, cancellationToken);

                    // The GUID is copied only when the context is created, so a later GUID change
                    // in the repository does not reach this cached context.
                    _leftContextDto.DigitalAssistantGuid =
                        digitalAssistantEntity.DigitalAssistantGuid;
                }

                // These four fields are overwritten on every call, replacing anything set on the
                // shared object since the last read.
                _leftContextDto.IsDigitalAssistantEnabled =
                    digitalAssistantEntity.IsEnabled;
                _leftContextDto.SignalRoutingSbssActiveStreamedSource =
                    digitalAssistantEntity.SbssSource;
                _leftContextDto.DigitalAssistantSettingsChanged =
                    digitalAssistantEntity.WasChanged;
                _leftContextDto.SbssEnable =
                    digitalAssistantEntity.SbssEnabled;
                

                return _leftContextDto;


            // Mirrors the left-side branch step for step, using the right-side cache.
            case Side.Right:
                digitalAssistantEntity =
                    await _repository.GetDigitalAssistantEntity(side);

                // Same lazy creation as the left side; the GUID is likewise fixed at creation.
                if (_rightContextDto == null)
                {
                    _rightContextDto =
                        await FakeDaContextDto.CreateAsync(
                            _hearingSystem, side, cancellationToken);

                    _rightContextDto.DigitalAssistantGuid =
                        digitalAssistantEntity.DigitalAssistantGuid;
                }

                _rightContextDto.IsDigitalAssistantEnabled =
                    digitalAssistantEntity.IsEnabled;
                _rightContextDto.SignalRoutingSbssActiveStreamedSource =
                    digitalAssistantEntity.SbssSource;
                _rightContextDto.DigitalAssistantSettingsChanged =
                    digitalAssistantEntity.WasChanged;
                _rightContextDto.SbssEnable =
                    digitalAssistantEntity.SbssEnabled;

                return _rightContextDto;

            // Any side other than left or right, for example a binaural request, is rejected here.
            default:
                throw new InvalidSideException(side);
        }
    }

    /// <summary>
    /// Determines whether digital assistant functionality is available
    /// </summary>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A task that represents the asynchronous operation. The value of the
    /// task contains a bool value indicating whether the digital assistant
    /// functionality is available.
    /// </returns>
    /// <remarks>
    /// Not necessarily (due to an antenna issue) both sides are available.
    /// </remarks>
    public async Task<bool> IsAvailableAsync(
        Side side, CancellationToken cancellationToken)
    {
        // The cancellation token is not passed to the repository, so it has no effect on this
        // read.
        return await _repository.IsAvailableAsync(side);
    }

    /// <summary>
    /// Determines whether digital assistant functionality is enabled
    /// </summary>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A task that represents the asynchronous operation. The value of the
    /// task contains a bool value indicating whether the digital assistant
    /// functionality is enabled.
    /// </returns>
    public async Task<bool> IsEnabledAsync(
        Side side, CancellationToken cancellationToken)
    {
        return await _repository.IsEnabledAsync(side);
    }

    /// <summary>
    /// Gets the guid
    /// </summary>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A task that represents the asynchronous operation. The value of the
    /// task contains the guid.
    /// </returns>
    public async Task<Guid> GetIdAsync(
        Side side, CancellationToken cancellationToken)
    {
        return await _repository.GetGuidAsync(side);
    }

    /// <summary>
    /// Returns whether digital assistant settings were changed
    /// </summary>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A task that represents the asynchronous operation. The value of the
    /// task contains a bool value indicating whether digital assistant settings
    /// were changed.
    /// </returns>
    /// <remarks>
    /// The flag is set automatically to TRUE when getting DigitalAssistant 
    /// settings for the first time after connection.
    /// </remarks>
    public async Task<bool> WasChangedAsync(
        Side side, CancellationToken cancellationToken)
    {
        // A false flag is turned into true on the spot, so this method never returns false while
        // the repository accepts the update.
        bool wasChanged = await _repository.WasChangedAsync(side);

        if (wasChanged == false)
        {
            // The returned value is whatever the repository reports from the update, not a fixed
            // true.
            wasChanged = await _repository.UpdateWasChangedAsync(side, true);
        }

        return wasChanged;
    }

    /// <summary>
    /// Resets the flag indicating whether digital assistant settings were changed
    /// </summary>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A task that represents the asynchronous operation. The value of the
    /// task contains a bool value if DigitalAssistant related changes were reset.
    /// </returns>
    public async Task<bool> ResetChangedAsync(
        Side side, CancellationToken cancellationToken)
    {
        // Clearing to false here lets the next WasChangedAsync call set it to true again.
        return await _repository.UpdateWasChangedAsync(side, false);
    }

    /// <summary>
    /// Sets actor settings
    /// </summary>
    /// <param name="actorSettings">The actor settings</param>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A <see cref="bool"/> value indicating whether the operation succeeded.
    /// </returns>
    public async Task<bool> SetActorSettingsAsync(
        ActorSettings actorSettings, Side side, CancellationToken cancellationToken)
    {
        // A side whose context has not been read yet gets it built first, as
        // GetContextInformationAsync does.
        switch (side)
        {
            case Side.Left:
                // Settings are applied only to the cached context object; nothing is written to
                // the repository.
                if (_leftContextDto == null) await GetContextInformationAsync(side, 0, cancellationToken);
                _leftContextDto.ApplyActorSettings(actorSettings);
                break;
            
            case Side.Right:
                if (_rightContextDto == null) await GetContextInformationAsync(side, 0, cancellationToken);
                _rightContextDto.ApplyActorSettings(actorSettings);
                break;

            default:
                throw new InvalidSideException(side);
        }

        // Reports success whenever the side is valid.
        return true;
    }

    /// <summary>
    /// Resets the runtime values of user configurable features to defaults
    /// </summary>
    /// <param name="side">Side to use.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>
    /// Always returns TRUE (i.e. command accepted).
    /// </returns>
    public Task<bool> ResetUserConfigurableFeatureAsync(
        Side side, CancellationToken cancellationToken)
    {
        // No state is changed; the request is simply acknowledged.
        return Task.FromResult(true);
    }

    /// <summary>
    /// Gets hearing instrument type
    /// </summary>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A task that represents the asynchronous operation. The value of the
    /// task contains the hearing instrument type.
    /// </returns>
    public async Task<HearingInstrumentTypeIdentifierDto> GetHiTypeAsync(
        Side side, CancellationToken cancellationToken)
    {
        // Returned as is, with default values, when no discovery extension is present or the brand
        // is not one of the two mapped below.
        var result = new HearingInstrumentTypeIdentifierDto();

        var discoveryInformationExtension =
            _hearingSystem.GetExtension<IDiscoveryInformationExtension>();

        if (discoveryInformationExtension is null)
        {
            return result;
        }
        
        var brand = await discoveryInformationExtension.GetBrandAsync(side, cancellationToken);

        switch (brand)
        {
            // Company code mapping: the Matrix neckband gives 1 and the Tier3 neckband gives 0.
            case Brand.QuabetixNeckbandMatrix:
                result.IdentifiedCompanyCode = 1u;
                break;
            case Brand.QuabetixNeckbandTier3:
                result.IdentifiedCompanyCode = 0u;
                break;

            // Unmapped brands leave IdentifiedCompanyCode at its default value.
            default:
                return result;
        }
        
        return result;
    }

    /// <summary>
    /// Returns the streaming status
    /// </summary>
    /// <param name="side">The side to use</param>
    /// <param name="cancellationToken">The cancellation token to use</param>
    /// <returns>
    /// A task that represents the asynchronous operation. The value of the
    /// task contains a stream source object describing the most recent streaming
    /// status.
    /// </returns>
    public async Task<StreamingStatus> GetStreamingStatusAsync(
        Side side, CancellationToken cancellationToken)
    {
        // The tuple carries the SBSS enabled flag first and the current streamed source second.
        var ret = await _repository.IsSbssEnabled(side);

        // The last-source and elapsed-time fields are fixed: no earlier streaming and
        // UInt32.MaxValue as the elapsed time.
        return new StreamingStatus
        {
            IsSbssEnabled = ret.Item1,
            StreamingSource = ret.Item2,
            LastStreamingSource = ActiveStreamedSource.None,
            TimeSinceLastStreaming = UInt32.MaxValue
        };
    }
}
