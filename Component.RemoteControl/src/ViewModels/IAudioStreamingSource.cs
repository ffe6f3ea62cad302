/*
 * Exposes a settable streaming source and a SourceChanged event whose args are typed to
 * StreamingSource.
 */
using System;
using Component.RemoteControl.Helpers.EventArgs;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.RemoteControl.ViewModels
{
    internal interface IAudioStreamingSource
    {
        StreamingSource StreamingSource { get; set; }

        event EventHandler<ValueChangedEventArgs<StreamingSource>> SourceChanged;
    }
}
