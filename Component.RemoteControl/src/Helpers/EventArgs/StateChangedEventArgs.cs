/*
 * Event data with one boolean, stored in a public, writable field.
 */
using System;

namespace Component.RemoteControl.Helpers.EventArgs;

internal class StateChangedEventArgs(bool value) : System.EventArgs
{
    public bool Value = value;
}
