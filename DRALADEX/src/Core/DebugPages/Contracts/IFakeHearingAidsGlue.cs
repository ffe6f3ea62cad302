using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.DebugPages.Contracts;

/// <summary>
/// Since DRALADEX.Core.DebugPages can not access HearingAidSimulation project we need to glue all
/// the fake HA logic with the reset of the system
/// </summary>
public interface IFakeHearingAidsGlue
{
    Task NavigateToSetupScreen();
    Task ShowNotification(string title, string message);

    Task<Brand> FindDefaultHaBrand();
    
    /// <summary>
    /// Callers see only this contract; the simulation setup itself lives elsewhere.
    /// </summary>
    Task ConfigureSimulation();
}
