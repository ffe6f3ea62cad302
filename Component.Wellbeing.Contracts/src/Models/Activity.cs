namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// What a record measures: time worn (hearing activity), moderate or fast movement, social
/// activity or steps. The other names are the same measures as they are called elsewhere.
/// </summary>
public enum Activity
{
    Unknown,
    WearingTime,
    ModerateMovement,
    FastMovement,
    Socialization,
    Steps,
    Wear = WearingTime,
    HearingActivity = WearingTime,
    Hearing = WearingTime,
    Listening = WearingTime,
    ModerateActivity = ModerateMovement,
    ModeratePhysicalActivity = ModerateMovement,
    Walking = ModerateMovement,
    FastPhysicalActivity = FastMovement,
    Running = FastMovement,
    Social = Socialization,
    SocialActivity = Socialization,
    StepCounter = Steps
}
