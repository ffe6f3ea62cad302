/*
 * Mutable state shared along a precondition chain: handlers read and fill its fields and record an
 * ErrorType when they stop the chain.
 */
namespace Component.Telecare.AsyncRemoteFitting.Models;

public class PreconditionsContext
{
    public string DownloadedFile { get; set; }
    public FittingSettingsDto FittingSettingsDto { get; set; }
    public Dictionary<string, string> FittingSettingsSerialNumbers { get; set; }
    public ErrorType ErrorType { get; set; }
}
