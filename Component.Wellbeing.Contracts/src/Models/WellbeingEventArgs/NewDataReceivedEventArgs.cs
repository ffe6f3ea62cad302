using System;

namespace Component.Wellbeing.Contracts.Models.WellbeingEventArgs;

/// <summary>
/// Carries freshly calculated wellbeing data.
/// </summary>
public class NewDataReceivedEventArgs : EventArgs
{
    public NewDataReceivedEventArgs(WellbeingData wellbeingData)
    {
        WellbeingData = wellbeingData;
    }

    public WellbeingData WellbeingData { get; }
}
