/*
 * Seeds a new digital-assistant record pair for a hearing system. FillEntity gives the left and
 * right entities identical defaults: available, enabled, unchanged, Sbss on with no streamed
 * source, and one fixed GUID.
 */
using System;
using Component.HearingAidSimulation.Abstraction.Creation;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

public class DigitalAssistantCreator : EntityCreator<DigitalAssistantEntity>
{
    public DigitalAssistantCreator(IDatabaseFacade databaseFacade, HearingSystemEntity hearingSystemEntity)
        : base(databaseFacade, hearingSystemEntity)
    {
    }

    protected override void FillEntity(DigitalAssistantEntity left, DigitalAssistantEntity right)
    {
        Init(left);
        Init(right);
    }

    void Init(DigitalAssistantEntity entity)
    {
        entity.IsAvailableAsync = true;
        entity.IsEnabled = true;
        entity.WasChanged = false;
        entity.SbssEnabled = true;
        entity.SbssSource = ActiveStreamedSource.None;
        // Both sides share this one literal GUID, so GetGuidAsync returns the same value for left
        // and right until a row is changed.
        entity.DigitalAssistantGuid = new Guid("6c17120f-de10-4954-a794-a6479f9a6f48");
    }
}
