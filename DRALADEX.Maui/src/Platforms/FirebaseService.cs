namespace DRALADEX.Maui.Platforms;

/// <summary>
/// Sets up the push messaging service with the MAUI app.
/// </summary>
public static class FirebaseService
{
    /// <summary>
    /// Adds the push messaging service to the builder.
    /// </summary>
    public static void CreateInstance(MauiAppBuilder builder)
    {
    }
}
