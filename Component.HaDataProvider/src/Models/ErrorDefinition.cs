namespace Component.HaDataProvider.Models;

/// <summary>
/// Defines codes for different types of errors
/// </summary>
public enum ErrorDefinition
{
	/// <summary>
	/// None marks the absence of an error.
	/// </summary>
	None = 0,
	InternetOff = 1,
	BluetoothOff = 2,
	ConsentSyncFailed = 3,
	SomethingWentWrong = 4
}
