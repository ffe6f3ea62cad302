/*
 * Event data that carries only the side a change applies to, fixed at construction.
 */
using System;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public class SideEventArgs : EventArgs
{
    public Side Side { get; }

    public SideEventArgs(Side side)
    {
        Side = side;
    }
}
