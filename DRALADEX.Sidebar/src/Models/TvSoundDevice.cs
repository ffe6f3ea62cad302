/*
 * Wraps a TvStreamer for display. Name comes from TvStreamer.ToString, so the displayed text
 * depends entirely on that method.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Sidebar.Models;

public class TvSoundDevice : PropertyChangedHandlerBase
{
    public TvSoundDevice(TvStreamer tvStreamer)
    {
        TvStreamer = tvStreamer;
    }

    public TvStreamer TvStreamer { get; }


    public string Name => TvStreamer.ToString();
}
