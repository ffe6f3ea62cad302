namespace Component.HaDataProvider.Services;

/// <summary>
/// Platform-specific service for platform.
/// </summary>
public interface IPlatformService
{
	/// <summary>
	/// Returns whether the platform is Android.
	/// </summary>
	bool IsAndroid();
}
