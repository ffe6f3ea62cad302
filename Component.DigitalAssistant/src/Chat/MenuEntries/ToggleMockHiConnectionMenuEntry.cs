using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.Chat.MenuEntries;

/// <summary>
/// Debug entry that lets the assistant use the hearing system as if it were connected; checked while it does.
/// </summary>
public class ToggleMockHiConnectionMenuEntry : MenuEntry
{
    private readonly IHearingSystemAdapter _hearingSystemAdapter;

    public ToggleMockHiConnectionMenuEntry(IHearingSystemAdapter hearingSystemAdapter) : base("Mock HI connection")
    {
        _hearingSystemAdapter = hearingSystemAdapter;
    }

    public override Task<bool> Invoke()
    {
        _hearingSystemAdapter.UseMockHiConnection = !_hearingSystemAdapter.UseMockHiConnection;
        return Task.FromResult(true);
    }

    public override Task<bool> IsEnabled()
    {
        return Task.FromResult(_hearingSystemAdapter.UseMockHiConnection);
    }
}
