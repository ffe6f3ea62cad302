/*
 * Contract exposing one event whose handlers receive a LifecycleState value as their argument.
 */
using Component.Contracts.Commands;
using Component.Contracts.Models;
using System;

namespace Component.Contracts
{
    public interface IApplicationLifecycle
    {
        event EventHandler<LifecycleState> LifecycleStateChanged;        
    }
}
