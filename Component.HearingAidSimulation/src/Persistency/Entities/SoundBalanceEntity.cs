namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Sound balance of one side.
/// </summary>
public class SoundBalanceEntity : SliderEntity
{
}
