/*
 * Creates and loads simulated hearing systems backed by the database, with InitializeDatabase
 * preparing storage and HearingSystemCreated available to listeners. One creation overload returns
 * the new hearing system record, while the other takes an entity factory.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;

namespace Component.HearingAidSimulation.Abstraction;

public interface IFakeHearingSystemFactory
{
    event EventHandler HearingSystemCreated;

    Task<IEnumerable<IFakeBleHearingSystem>> LoadAllHearingSystems();

    Task<HearingSystemEntity> CreateHearingSystemInDatabase();

    Task CreateHearingSystemInDatabase(IEntityFactory entityFactory);

    Task InitializeDatabase();
}
