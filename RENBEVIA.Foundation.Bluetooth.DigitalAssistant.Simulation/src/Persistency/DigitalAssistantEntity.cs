/*
 * Holds one side's stored digital-assistant state. The hearing-system and side fields that
 * DigitalAssistantRepository filters on come from SideEntity, and DigitalAssistantCreator sets the
 * starting values.
 */
using System;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using Component.HearingAidSimulation.Abstraction.Entities;
using System.Diagnostics.CodeAnalysis;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

[ExcludeFromCodeCoverage]
public class DigitalAssistantEntity : SideEntity
{
    public Guid DigitalAssistantGuid { get; set; }
    public bool IsAvailableAsync { get; set; }
    public bool IsEnabled { get; set; }
    public bool WasChanged { get; set; }
    public bool SbssEnabled { get; set; }
    public ActiveStreamedSource SbssSource { get; set; }
}
