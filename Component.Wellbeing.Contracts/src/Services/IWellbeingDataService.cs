using System;
using System.Threading.Tasks;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;

namespace Component.Wellbeing.Contracts.Services;

/// <summary>
/// Calculates the wellbeing data from the stored packages and announces each new result.
/// </summary>
public interface IWellbeingDataService
{
    /// <summary>
    /// Raised with every newly calculated result.
    /// </summary>
    event EventHandler<NewDataReceivedEventArgs> NewDataReceived;

    /// <summary>
    /// Calculates the data again and raises NewDataReceived.
    /// </summary>
    Task RefreshData();
}
