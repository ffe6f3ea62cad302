/*
 * Stores chat messages in a local database through the storage service, and creates the
 * HcpInformation and ChatInformation tables on construction. Each read, save and delete catches
 * any exception, logs it with the entity and method names, and returns an empty list or 0 instead
 * of throwing. Callers therefore see a failure the same way as an empty table or a zero count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Component.Contracts;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Core.Abstractions.Models;
using Microsoft.Extensions.Logging;

namespace Component.Telecare.Chat.Services;

public class ChatDatabaseService : IChatDatabaseService
{
    private readonly IDatabaseStorageService _databaseStorageService;
    private readonly ILogger<ChatDatabaseService> _logger;
    /// <summary>
    /// The placeholders receive the entity name and the method name; the exception itself is passed
    /// to the logger separately.
    /// </summary>
    private const string ErrorTemplate = "{chatInformation} => Exception at {exception}";

    public ChatDatabaseService(IDatabaseStorageService connection, ILogger<ChatDatabaseService> logger)
    {
        _databaseStorageService = connection;
        _logger = logger;
        // Tables are created synchronously in the constructor, so they exist before any read or
        // write; this call is not guarded by a try block.
        CreateTables();
    }

    public async System.Threading.Tasks.Task<System.Collections.Generic.IList<ChatInformation>> GetChatMessages()
    {
        try 
        {
            var result =await _databaseStorageService.GetEntries<ChatInformation>();
            // ToList copies the returned entries into a List to match the IList return type.
            return result.ToList();
        }
        catch(Exception ex)
        {
            _logger.LogError(ex,ErrorTemplate,nameof(ChatInformation),nameof(GetChatMessages));
            return new List<ChatInformation>();
        }
    }

    public async System.Threading.Tasks.Task<int> SaveChatMessages(ChatInformation chatInformation)
    {
        try
        {
            return await _databaseStorageService.SaveEntry<ChatInformation>(chatInformation);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,ErrorTemplate,nameof(ChatInformation),nameof(SaveChatMessages));
            // A failed save reports 0, which callers such as ChatLocalDataManager add to their
            // totals.
            return 0;
        }
    }
    
    public async System.Threading.Tasks.Task<int> DeleteChatMessages()
    {
        try
        {
            return await _databaseStorageService.DeleteAllEntries<ChatInformation>();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,ErrorTemplate,nameof(ChatInformation),nameof(DeleteChatMessages));
            return 0;
        }
    }

    private void CreateTables()
    {
        _databaseStorageService.CreateTable<HcpInformation>();
        _databaseStorageService.CreateTable<ChatInformation>();
    }
}
