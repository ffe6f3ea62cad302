/*
 * Declares a configuration key this service reads under the WellbeingData service name, defaulting
 * to zero.
 */
using Component.Contracts.Models;

namespace Component.Wellbeing.Data.Processing;

public static class ConsumedConfigurationKeys
{
    public static readonly ConfigurationKey<double> PopupShownForMissedOperationTimeHours = new("WellbeingData", "POPUP_SHOWN_FOR_MISSED_OPERATION_TIME_HOURS", 0);
}
