// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.ActivityDetection.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.ActivityDetection.Abstractions.Models
{
    /// <summary>
    /// Kind of failure of the activity detection.
    /// </summary>
    public enum ErrorType
    {
        Unknown,
        PermissionDenied,
        SensorUnavailable,
        WriteFailed
    }
}
