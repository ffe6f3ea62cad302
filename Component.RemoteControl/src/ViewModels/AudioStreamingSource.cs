/*
 * Keeps the current streaming source in sync with events from the streaming events handler and
 * raises SourceChanged whenever the value actually changes. A source-change event copies its value
 * directly. A connect asks the stream service for the source on the hearing system's master side,
 * and a disconnect falls back to AUX. The class is registered as a singleton, so the constructor
 * subscribes only once per provider.
 */
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.Helpers.EventArgs;
using System;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.RemoteControl.ViewModels;

internal class AudioStreamingSource : BindableBase, IAudioStreamingSource
{
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly IStreamService _streamService;
    private StreamingSource _audioStreamingSource;

    public AudioStreamingSource(
        IHearingSystemProvider hearingSystemProvider,
        IStreamService streamService,
        IStreamingEventsHandler streamingEventsHandler)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _streamService = streamService;
        streamingEventsHandler.SourceChanged += OnSourceChanged;
        streamingEventsHandler.Connected += OnConnected;
        streamingEventsHandler.Disconnected += OnDisconnected;
    }

    /// <summary>
    /// The empty default handler lets the setter call Invoke without a null check.
    /// </summary>
    public event EventHandler<ValueChangedEventArgs<StreamingSource>> SourceChanged = (_, _) => { };

    /// <summary>
    /// This handler is async void, so an exception escaping it could not be observed by the caller.
    /// The catch keeps a failed query from escaping.
    /// </summary>
    private async void OnConnected(object? sender, EventArgs e)
    {
        StreamingSource source;
        try
        {
            var selectedSide = _hearingSystemProvider.MasterSide;
            source = await _streamService.GetSourceAsync(selectedSide);
        }
        catch (Exception)
        {
            // The current source is kept when the query fails.
            return;
        }
        // The assignment sits outside the try, so it runs only when the query succeeds.
        StreamingSource = source;
    }

    private void OnDisconnected(object? sender, EventArgs e)
    {
        // Disconnecting always resets the source to AUX, and it raises SourceChanged only if the
        // source was something else.
        StreamingSource = StreamingSource.AUX;
    }

    private void OnSourceChanged(object? sender, ValueChangedEventArgs<StreamingSource> e)
    {
        StreamingSource = e.Value;
    }

    public StreamingSource StreamingSource
    {
        get => _audioStreamingSource;
        set
        {
            // When Set reports no change, for example AUX assigned while already AUX, the method
            // returns early and no SourceChanged is raised.
            if (!Set(ref _audioStreamingSource, value))
            {
                return;
            }
            SourceChanged.Invoke(this, new ValueChangedEventArgs<StreamingSource>(value));
        }
    }
}
