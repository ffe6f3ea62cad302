[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Component.Core.MAUI.Tests;

/// <summary>
/// Constructing it makes it Application.Current.
/// </summary>
public class TestApplication : Application
{
}
