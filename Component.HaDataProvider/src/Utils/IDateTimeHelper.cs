/*
 * Contract supplying the current time in UTC and local form.
 */
using System;

namespace Component.HaDataProvider.Utils;

public interface IDateTimeHelper
{
	public DateTime UtcNow();

	public DateTime Now();
}
