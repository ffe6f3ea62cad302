/*
 * Outcome of a preparation step: Pending, Success or Failed.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum PreparationStatus { Pending, Success, Failed };
}
