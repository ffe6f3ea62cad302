/*
 * Serves chat history from the local store and refreshes that store from the backend whenever the
 * device reports an internet connection. GetAsync syncs the requested page first, then always
 * reads the messages back from the local store and rebuilds their type and payload from the stored
 * JSON, so callers still get local data when offline or when the fetch fails. Sync stores type and
 * payload as JSON strings, keeps existing local rows only for pages after 0, then clears the store
 * and rewrites it with the merged list. Posting a message and updating read status go straight to
 * the remote manager.
 */
using System;
using System.Collections.Generic;
using Component.Contracts;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Services.Interfaces;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Logger;
using Component.Http.Model;
using System.Linq;

namespace Component.Telecare.Chat.Services
{
    /// <inheritdoc />
    public class ChatRepository : IChatRepository
    {
        #region AttributeAndConstructionCode

        private readonly IChatLocalDataManager _chatLocalDataManager;
        private readonly IChatRemoteDataManager _chatRemoteDataManager;
        private readonly IInternetConnectivityWatchdog _connectivityWatchDog;
        private readonly ISerializationService _serializationService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ChatRepository" /> class.
        /// </summary>
        /// <param name="chatLocalDataManager"></param>
        /// <param name="chatRemoteDataManager"></param>
        public ChatRepository(IChatLocalDataManager chatLocalDataManager, IChatRemoteDataManager chatRemoteDataManager, ISerializationService serializationService, IInternetConnectivityWatchdog connectivityWatchDog)
        {
            _chatLocalDataManager = chatLocalDataManager;
            _chatRemoteDataManager = chatRemoteDataManager;
            _serializationService = serializationService;
            _connectivityWatchDog = connectivityWatchDog;
        }

        #endregion

        /// <inheritdoc />
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        public async Task<ChatInformationWrapper> GetAsync(int pageNumber, int pageSize)
        {
            try
            {
                // These defaults survive when there is no connection, so NotUsed with an empty
                // message tells the caller that no request was made.
                var resultState = HttpOperationResultState.NotUsed;
                var message = string.Empty;
                if (await _connectivityWatchDog.IsInternetConnected())
                {
                    var syncResult = await Sync(pageNumber, pageSize);

                    message = syncResult.Message;
                    resultState = syncResult.ResultState;
                }

                // Messages are read back from the store even after a successful sync, so the
                // returned list is what Sync wrote plus nothing else.
                var localMessages = await _chatLocalDataManager.Get();
                // A null result from the store becomes an empty list, so the wrapper never holds
                // null here.
                if (localMessages == null)
                {
                    localMessages = new List<ChatInformation>();
                }
                else
                {
                    foreach (ChatInformation message1 in localMessages)
                    {
                        // Restores MessageType and Payload from the JSON columns that Sync filled
                        // in before saving.
                        message1.MessageType = _serializationService.DeserializeJsonString<Component.Telecare.Chat.Enums.ChatElementType>(message1.MessageTypeJson);
                        message1.Payload = _serializationService.DeserializeJsonString<ChatPayload>(message1.PayloadJson);
                    }
                }

                return new ChatInformationWrapper(localMessages, resultState, message);
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported like the offline case: empty list, NotUsed
                // state and empty message.
                Log.Exception(ex);
                return new ChatInformationWrapper(new List<ChatInformation>(), HttpOperationResultState.NotUsed, string.Empty);
            }
        }

        /// <inheritdoc />
        /// <param name="response"></param>
        public Task<ChatResponseWrapper> PostMessageAsync(ChatResponse response)
        {
            // There is no try/catch here, so exceptions from the remote call reach the caller.
            return _chatRemoteDataManager.PostUserMessageAsync(response);
        }

        /// <inheritdoc />
        public Task<Response> UpdateChatReadStatusAsync(List<string> messageIds)
        {
            return _chatRemoteDataManager.UpdateChatReadStatusAsync(messageIds);
        }

        /// <summary>
        /// Fetches one page, stores it locally and returns the fetched wrapper, whose list by then
        /// also holds the kept local rows.
        /// </summary>
        private async Task<ChatInformationWrapper> Sync(int pageNumber, int pageSize)
        {
            var messagesFromServer = await _chatRemoteDataManager.GetAsync(pageNumber, pageSize);

            // On failure the local store is left untouched and the remote wrapper, whose list is
            // empty, is passed back.
            if (messagesFromServer.ResultState != HttpOperationResultState.Ok)
            {
                return messagesFromServer;
            }

            //If we get 200 ok then we save the values into DB
            IList<ChatInformation> messageFromDb = new List<ChatInformation>();
            foreach (ChatInformation message in messagesFromServer.ChatMessages)
            {
                // The enum is stored as its name, serialized to a JSON string, which GetAsync
                // deserializes back into ChatElementType.
                var messageTypeString = _serializationService.SerializeJsonString(message.MessageType.ToString());
                message.MessageTypeJson = messageTypeString;

                var payloadString = _serializationService.SerializeJsonString(message.Payload);
                message.PayloadJson = payloadString;
            }

            //If we get the first page then the local chats need to be cleared.
            if (pageNumber != 0)
            {
                // Only for pages after 0 are stored rows kept, and they are appended after the new
                // page; for page 0 the list stays empty, so the store ends up holding that page
                // alone. With 20 stored rows, page 1 with 20 new messages leaves 40 in the store,
                // new ones first.
                messageFromDb = await _chatLocalDataManager.Get();
            }

            //Now add all the messages from database into the list
            foreach (ChatInformation message in messageFromDb)
            {
                messagesFromServer.ChatMessages.Add(message);
            }

            // The stored rows are read before this clear, so the merged list already holds them
            // when Set writes it back.
            await _chatLocalDataManager.ClearChatInformation();
            await _chatLocalDataManager.Set(messagesFromServer.ChatMessages);

            return messagesFromServer;
        }
    }
}
