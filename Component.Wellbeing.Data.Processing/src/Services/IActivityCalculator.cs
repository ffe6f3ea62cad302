/*
 * Contract for asynchronously producing a WellbeingData result from no arguments.
 */
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Data.Processing.Services;

public interface IActivityCalculator
{
    Task<WellbeingData> CalculateWellbeingData();
}
