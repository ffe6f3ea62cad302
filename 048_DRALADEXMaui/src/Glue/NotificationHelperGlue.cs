namespace DRALADEX.Maui.Glue;

/// <summary>
/// NotificationHelperGlue of the app.
/// </summary>
public class NotificationHelperGlue : INotificationHelperGlue
{
}
