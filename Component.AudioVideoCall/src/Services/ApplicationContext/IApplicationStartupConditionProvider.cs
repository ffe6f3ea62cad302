/*
 * Reports through IsAppStarted whether the application has started yet.
 */
namespace Component.AudioVideoCall.Services.ApplicationContext
{
    public interface IApplicationStartupConditionProvider
    {
        bool IsAppStarted { get; }
    }
}
