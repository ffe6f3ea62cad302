/*
 * Forwards equalizer calls to the remote manager and turns any exception into a logged, neutral
 * result with state NotUsed.
 */
using System.Threading.Tasks;
using Component.Http.Model;
using Component.Http.Services.HttpManager;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Services.Interfaces;
using RENBEVIA.Foundation.Logger;

namespace Component.Telecare.Chat.Services
{
    /// <inheritdoc />
    public class EqualizerSettingsRepository : IEqualizerSettingsRepository
    {
        #region AttributeAndConstructionCode

        private readonly IEqualizerSettingsRemoteDataManager _equalizerSettingsRemoteDataManager;

        /// <summary>
        ///     Initializes a new instance of the <see cref="EqualizerSettingsRepository" /> class.
        /// </summary>
        /// <param name="equalizerSettingsRemoteDataManager"></param>
        public EqualizerSettingsRepository(IEqualizerSettingsRemoteDataManager equalizerSettingsRemoteDataManager)
        {
            _equalizerSettingsRemoteDataManager = equalizerSettingsRemoteDataManager;
        }

        #endregion

        /// <inheritdoc />
        public async Task<EqualizerSettingsWrapper> GetEqualizerSettingsAsync(string settingsUuid)
        {
            try
            {
                // Await is needed inside the try so that exceptions from the awaited call are
                // caught here.
                return await _equalizerSettingsRemoteDataManager.GetEqualizerSettingsAsync(settingsUuid);
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex);
                // On exception the caller gets a new, empty EqualizerSettings rather than null,
                // together with NotUsed and an empty message.
                return new EqualizerSettingsWrapper(new EqualizerSettings(), HttpOperationResultState.NotUsed, string.Empty);
            }
        }

        /// <inheritdoc />
        public async Task<Response> PostEqualizerSettingsApplyStatusAsync(string settingsUuid, string updateMessage)
        {
            try
            {
                return await _equalizerSettingsRemoteDataManager.PostEqualizerSettingsApplyStatusAsync(settingsUuid, updateMessage);
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex);
                // A failed post is reported as a Response with state NotUsed and no further
                // detail.
                return new Response(HttpOperationResultState.NotUsed);
            }
        }
    }
}
