/*
 * Declares starting hearing system initialization and a call to stop it.
 */
namespace Component.AudioVideoCall.Services.Utilities
{
    public interface IHearingSystemInitializationHelper
    {
        void InitializeHearingSystem();
        void StopHearingSystemInitialization();
    }
}
