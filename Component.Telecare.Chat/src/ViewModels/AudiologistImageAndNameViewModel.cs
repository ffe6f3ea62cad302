/*
 * Exposes a profile name and image source as bindable properties generated by the toolkit, and
 * derives an image-available flag from the source.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.Telecare.Chat.ViewModels;

public partial class AudiologistImageAndNameViewModel : ObservableObject
{
    [ObservableProperty]
    private string? hcpProfileName;

    [ObservableProperty]
    private string? hcpProfileSourceImage;

    [ObservableProperty]
    private bool isHcpImageAvailable;

    public void Initialize(string hcpProfileName, string hcpProfileSourceImage)
    {
        HcpProfileName = hcpProfileName;
        HcpProfileSourceImage = hcpProfileSourceImage;
        // A null or empty source sets the flag to false.
        IsHcpImageAvailable = !string.IsNullOrEmpty(hcpProfileSourceImage);
    }
}
