namespace Component.Telecare.AsyncRemoteFitting.Maui.Resources;

/// <summary>
/// The styles of the remote tuning's hearing-aid views.
/// </summary>
public partial class AsyncRemoteFittingResources : ResourceDictionary
{
    public AsyncRemoteFittingResources()
    {
        InitializeComponent();
    }
}
