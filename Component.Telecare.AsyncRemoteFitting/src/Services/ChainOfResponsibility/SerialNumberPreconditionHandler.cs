/*
 * Checks, as one step of the precondition chain, that the hearing aids now reported by the BLE
 * hearing system carry the same serial numbers as the parsed settings file. Handle builds a
 * side-to-serial dictionary from the live devices and compares it with the
 * FittingSettingsSerialNumbers that the serialization step stored in the shared
 * PreconditionsContext. On a match it passes the same context to the handler set through SetNext.
 * A mismatch records HaSerialNumberMissMatched on the context, while an exception is only logged,
 * and both return false and stop the chain.
 */
using System.Diagnostics.CodeAnalysis;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;

/// <summary>
/// Chain step that passes only when the connected devices' serial numbers exactly match those in
/// the settings file, keyed by side name.
/// </summary>
public class SerialNumberPreconditionHandler : IPreconditionHandler
{
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly ILogger<SerialNumberPreconditionHandler> _logger;
    private IPreconditionHandler? _next;

    /// <summary>
    /// When checkPrecondition is false, Handle reads no devices and only forwards the context.
    /// </summary>
    public SerialNumberPreconditionHandler(bool checkPrecondition, IBleHearingSystemProvider bleHearingSystemProvider, ILogger<SerialNumberPreconditionHandler> logger)
    {
        CheckPrecondition = checkPrecondition;
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _logger = logger;
    }

    public bool CheckPrecondition { get; }

    public void SetNext(IPreconditionHandler next)
    {
        _next = next;
    }

    public async Task<bool> Handle(PreconditionsContext preconditionsContext)
    {
        if (preconditionsContext is null)
            return false;

        if (CheckPrecondition == false)
            return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));

        // Rebuilt on every call from the live devices, so nothing from an earlier call is reused.
        var sessionSerialNumbers = new Dictionary<string, string>();

        try
        {
            // Adding the same side twice throws, and the catch below turns that into false.
            _bleHearingSystemProvider.BleHearingSystem.Sides.ToList().ForEach((side) =>
            {
                var serialNumber = _bleHearingSystemProvider.BleHearingSystem.DiscoveryInformation().GetSerialNumber(side);
                // Keys are the side's ToString() text, so the settings dictionary must use the
                // same text for each side.
                sessionSerialNumbers.Add(side.ToString(), serialNumber);
            });

            // A null FittingSettingsSerialNumbers throws here and ends in the catch, so this step
            // needs the serialization step to have run with the same context.
            if (AssertIfSerialNumbersAreSame(sessionSerialNumbers, preconditionsContext.FittingSettingsSerialNumbers))
            {
                return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));
            }

            preconditionsContext.ErrorType = ErrorType.HaSerialNumberMissMatched;
            _logger.LogError("Telecare async remote fitting - Hearing Aids serial number precondition failed.");
            return await Task.FromResult(false);
        }
        catch (Exception ex)
        {
            // Unlike the mismatch path, this leaves ErrorType unchanged.
            _logger.LogError(ex, "Telecare async remote fitting - Error while fetching serial number : {Exception}", ex.Message);
            return await Task.FromResult(false);
        }
    }

    [ExcludeFromCodeCoverage]
    private static bool AssertIfSerialNumbersAreSame(Dictionary<string, string> sessionSerialNumbers, IDictionary<string, string> settingsSerialNumber)
    {
        // The count check stops extra sides in the file from passing: session {s1:100} against
        // settings {s1:100, s2:200} fails on 1 versus 2, even though s1 matches. Values are
        // compared with ==, which is ordinal and case-sensitive. Two empty dictionaries match, so
        // zero sides passes.
        return sessionSerialNumbers.Count == settingsSerialNumber.Count &&
               sessionSerialNumbers.All(kvp => settingsSerialNumber.TryGetValue(kvp.Key, out var value) && value == kvp.Value);
    }
}
