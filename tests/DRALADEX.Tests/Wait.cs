namespace DRALADEX.Tests;

/// <summary>
/// Waits for work the app starts without awaiting it.
/// </summary>
internal static class Wait
{
    public static async Task Until(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "condition not met in 30 s");
            await Task.Delay(20);
        }
    }
}
