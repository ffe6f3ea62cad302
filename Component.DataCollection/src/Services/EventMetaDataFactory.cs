namespace Component.DataCollection.Services;

using Component.Contracts;
using Component.DataCollection.Contracts;
using Component.DataCollection.Models.DataAnalytics;
using System;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

/// <summary>
/// Implementation of the event meta data factory.
/// </summary>
internal class EventMetaDataFactory : IEventMetaDataFactory
{
    private readonly IHearingAidContextProvider _hearingAidContextProvider;
    private readonly IAppMetaDataProvider _appMetaDataProvider;
    private readonly IDateTimeProvider _dateTimeProvider;

    /// <summary>
    /// Instantiates a new instance of <see cref="EventMetaDataFactory"/>.
    /// </summary>
    /// <param name="hearingAidContextProvider">A <see cref="IHearingAidContextProvider"/></param>
    /// <param name="appMetaDataProvider">A <see cref="IAppMetaDataProvider"/></param>
    /// <param name="dateTimeProvider">A <see cref="IDateTimeProvider"/></param>
    public EventMetaDataFactory(IHearingAidContextProvider hearingAidContextProvider,
        IAppMetaDataProvider appMetaDataProvider,
        IDateTimeProvider dateTimeProvider)
    {
        _hearingAidContextProvider = hearingAidContextProvider ?? throw new ArgumentNullException(nameof(hearingAidContextProvider));
        _appMetaDataProvider = appMetaDataProvider ?? throw new ArgumentNullException(nameof(appMetaDataProvider));
        _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
    }

    /// <summary>
    /// Instantiates a new instance of <see cref="EventMetaData"/> containing the information of the currently fitted hearing aid(s).
    /// </summary>
    /// <returns>A <see cref="EventMetaData"/></returns>
    public async Task<EventMetaData> CreateEventMetaDataAsync()
    {
        // The null-conditional is redundant after the constructor check; a missing context or app
        // metadata makes the method return null instead of throwing.
        IHearingAidContext? haContext = _hearingAidContextProvider?.HearingAidContext;
        IAppMetaData? appMetadata = await _appMetaDataProvider.GetAppMetaData();

        if (haContext == null || appMetadata == null)
        {
            return null;
        }

        EventMetaData? eventMetaData = null;
        // Binaural contexts get one metadata block per side; monaural contexts get a single block
        // for the side named in MonauralSide.
        if (haContext.IsBinaural)
        {
            eventMetaData = new BinauralEventMetaData
            {
                LeftHearingAidMetaData = CreateHearingAidMetaData(haContext, Side.Left),
                RightHearingAidMetaData = CreateHearingAidMetaData(haContext, Side.Right)
            };

        }
        else if (!haContext.IsBinaural)
        {
            // A blank side is rewritten to "None" on the shared context itself, so later readers
            // of the context see "None" too.
            if (String.IsNullOrWhiteSpace(haContext.MonauralSide))
            {
                haContext.MonauralSide = Side.None.ToString();
            }

            // Parsing ignores case, so "left" and "LEFT" both map to Side.Left; an unparseable
            // value leaves eventMetaData null and the method returns null.
            if (Enum.TryParse(haContext.MonauralSide, true, out Side side))
            {
                eventMetaData = new MonauralEventMetaData
                {
                    HearingAidMetaData = CreateHearingAidMetaData(haContext, side)
                };

            }
        }

        if (eventMetaData != null)
        {
            SetCommonMetaData(eventMetaData, appMetadata);
        }

        return eventMetaData;
    }

    /// <summary>
    /// Creates a new instance of <see cref="HearingAidMetaData"/> containing the hearing aid information for the given side.
    /// </summary>
    /// <param name="haContext">A <see cref="IHearingAidContext"/></param>
    /// <param name="side">A <see cref="Side"/> to create the meta data for</param>
    /// <returns>A <see cref="HearingAidMetaData"/></returns>
    private static HearingAidMetaData CreateHearingAidMetaData(IHearingAidContext haContext, Side side)
    {
        // Any side other than Left, including None, reads the right-hand values in these helpers.
        string? haSerialNumber = GetHaSerialNumber(haContext, side);
        string? haModel = GetHaModelName(haContext, side);
        string? haFirmwareVersion = GetHaFirmwareVersion(haContext, side);
        string? haPlatform = GetHaPlatform(haContext, side);

        HearingAidMetaData hearingAidMetaData = new()
        {
            HaSerialNumber = haSerialNumber,
            HaModel = haModel,
            HaSide = side.ToString().ToLowerInvariant(),
            HaFwVersion = haFirmwareVersion,
            HaBrand = haContext.ManufacturerName ?? string.Empty,
            HaPlatform = haPlatform,
            HaUniqueId = string.Empty,
            HaFamily = string.Empty
        };

        return hearingAidMetaData;
    }

    /// <summary>
    /// Gets the HA serial number for the given side.
    /// </summary>
    /// <param name="haContext">A <see cref="IHearingAidContext"/></param>
    /// <param name="side">A <see cref="Side"/></param>
    /// <returns>A <see cref="string"/> or null</returns>
    private static string GetHaSerialNumber(IHearingAidContext haContext, Side side)
    {
        return side == Side.Left ? haContext.SerialNumberLeft ?? string.Empty : haContext.SerialNumberRight ?? string.Empty;
    }

    /// <summary>
    /// Gets the HA model name for the given side.
    /// </summary>
    /// <param name="haContext">A <see cref="IHearingAidContext"/></param>
    /// <param name="side">A <see cref="Side"/></param>
    /// <returns>A <see cref="string"/> or null</returns>
    private static string GetHaModelName(IHearingAidContext haContext, Side side)
    {
        return side == Side.Left ? haContext.ModelNameLeft ?? string.Empty : haContext.ModelNameRight ?? string.Empty;
    }

    /// <summary>
    /// Gets the HA firmware version for the given side.
    /// </summary>
    /// <param name="haContext">A <see cref="IHearingAidContext"/></param>
    /// <param name="side">A <see cref="Side"/></param>
    /// <returns>A <see cref="string"/> or null</returns>
    private static string GetHaFirmwareVersion(IHearingAidContext haContext, Side side)
    {
        return side == Side.Left ? haContext.FirmwareVersionLeft?.ToString() ?? string.Empty : haContext.FirmwareVersionRight?.ToString() ?? string.Empty;
    }

    /// <summary>
    /// Gets the HA platform for the given side.
    /// </summary>
    /// <param name="haContext">A <see cref="IHearingAidContext"/></param>
    /// <param name="side">A <see cref="Side"/></param>
    /// <returns>A <see cref="string"/> or null</returns>
    private static string GetHaPlatform(IHearingAidContext haContext, Side side)
    {
        return side == Side.Left ? haContext.PlatformLeft ?? string.Empty : haContext.PlatformRight ?? string.Empty;
    }

    /// <summary>
    /// Updates the given <see cref="EventMetaData"/> with the currently available common meta data information.
    /// </summary>
    /// <param name="metaData">A <see cref="EventMetaData"/></param>
    /// <param name="appMetaData">A <see cref="IAppMetaData"/></param>
    private void SetCommonMetaData(EventMetaData metaData, IAppMetaData appMetaData)
    {
        metaData.Timestamp = _dateTimeProvider.UtcNow;
        metaData.SoftwareVersion = appMetaData.SoftwareVersion;
        metaData.SoftwareIdentification = appMetaData.SoftwareIdentification;
        metaData.OsType = appMetaData.OsType?.ToLowerInvariant();
        metaData.OsVersion = appMetaData.OsVersion;
        // Dashes are stripped from the identifiers, e.g. "ab-12-cd" becomes "ab12cd"; blank values
        // become an empty string instead of null.
        metaData.ConsenteeId = string.IsNullOrWhiteSpace(appMetaData.ConsenteeId) ? string.Empty : appMetaData.ConsenteeId.Replace("-", string.Empty, StringComparison.OrdinalIgnoreCase);
        metaData.InstallationId = string.IsNullOrWhiteSpace(appMetaData.InstallationId) ? string.Empty : appMetaData.InstallationId.Replace("-", string.Empty, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Invalidates the current event meta data factory cache.
    /// </summary>
    /// <returns>A <see cref="Task"/></returns>
    public Task InvalidateCurrentCacheAsync()
    {
        // No cache is held here, so there is nothing to invalidate.
        return Task.CompletedTask;
    }
}
