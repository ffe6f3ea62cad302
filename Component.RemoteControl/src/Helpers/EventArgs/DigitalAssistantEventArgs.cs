/*
 * Event data saying whether the digital assistant should be visible.
 */
using System;

namespace Component.RemoteControl.Helpers.EventArgs;

public class DigitalAssistantEventArgs(bool isVisible) : System.EventArgs
{
    public bool IsVisible { get; } = isVisible;
}
