/*
 * Generic event data with a value and a side. The side defaults to Unknown.
 */
using System;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Helpers.EventArgs;

internal class ValueChangedEventArgs<T>(T value, Side side = Side.Unknown) : System.EventArgs
{
    public T Value = value;
    public Side Side = side;
}
