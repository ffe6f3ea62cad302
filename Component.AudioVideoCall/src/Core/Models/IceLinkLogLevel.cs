/*
 * Log verbosity levels, ordered from Verbose (1) up to None (7).
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum IceLinkLogLevel
    {
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        None
    }
}
