namespace Component.HaDataProvider.Models;

/// <summary>
/// Defines types of error that can occur
/// </summary>
public enum ErrorType
{
	/// <summary>
	/// Distinguishes errors the user can resolve from system failures.
	/// </summary>
	UserError = 0,
	SystemError = 1
}
