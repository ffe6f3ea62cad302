namespace DRALADEX.Maui.Glue;

/// <summary>
/// NativeActivityIndicatorGlue of the app.
/// </summary>
public class NativeActivityIndicatorGlue : INativeActivityIndicatorGlue
{
}
