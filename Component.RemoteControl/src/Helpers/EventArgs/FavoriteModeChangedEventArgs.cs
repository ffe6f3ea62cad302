/*
 * Event data carrying the temporary hearing instrument setting for a favorite mode change. It is
 * set once and is read-only.
 */
using System;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Helpers.EventArgs;

internal class FavoriteModeChangedEventArgs : System.EventArgs
{
    public TemporaryHearingInstrumentSetting TemporaryHearingInstrumentSetting { get; }

    public FavoriteModeChangedEventArgs(TemporaryHearingInstrumentSetting temporaryHearingInstrumentSetting)
    {
        TemporaryHearingInstrumentSetting = temporaryHearingInstrumentSetting;
    }
}
