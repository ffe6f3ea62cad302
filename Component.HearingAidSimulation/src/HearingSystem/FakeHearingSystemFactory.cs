/*
 * Creates and loads simulated hearing systems kept in a database, using a DryIoc container to find
 * every registered IEntityFactory. InitializeDatabase has each factory create its table.
 * CreateHearingSystemInDatabase inserts a new HearingSystemEntity, lets every factory add its
 * related data, then raises HearingSystemCreated. LoadAllHearingSystems wraps each stored entity
 * in a FakeBleHearingSystem with its own child container.
 */
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;

using DryIoc;

namespace Component.HearingAidSimulation.HearingSystem;

internal class FakeHearingSystemFactory : IFakeHearingSystemFactory
{
    private readonly IContainer _baseContainer;
    private readonly IDatabaseFacade _databaseFacade;

    private event EventHandler? HearingSystemCreatedInternal;

    public event EventHandler HearingSystemCreated
    {
        // Keeps at most one subscriber: a handler is added only while none is attached, and any
        // later subscription is silently dropped until the first one is removed.
        add
        {
            if (HearingSystemCreatedInternal == null)
            {
                HearingSystemCreatedInternal += value;
            }
        }
        remove => HearingSystemCreatedInternal -= value;
    }

    public FakeHearingSystemFactory(IContainer baseContainer, IDatabaseFacade databaseFacade)
        : this(databaseFacade)
    {
        _baseContainer = baseContainer;
    }

    private FakeHearingSystemFactory(IDatabaseFacade databaseFacade)
    {
        _databaseFacade = databaseFacade;
    }

    public async Task InitializeDatabase()
    {
        // The factories run one after another, each awaited before the next starts, so tables
        // exist before anything is loaded or created.
        var createTableFactories = _baseContainer.ResolveMany<IEntityFactory>();

        foreach (var createTableFactory in createTableFactories)
        {
            await createTableFactory.CreateEntityTable();
        }
    }

    public async Task<IEnumerable<IFakeBleHearingSystem>> LoadAllHearingSystems()
    {
        var allHearingSystemEntities = await _databaseFacade.AllAsync<HearingSystemEntity>();
        var hearingSystems = new List<IFakeBleHearingSystem>();

        foreach (var hearingSystemEntity in allHearingSystemEntities)
        {
            // Each system gets its own child of the base container, so registrations made for one
            // system do not leak into the base or into its siblings.
            hearingSystems.Add(new FakeBleHearingSystem(_baseContainer.CreateChild(), hearingSystemEntity));
        }

        return hearingSystems;
    }

    public async Task<HearingSystemEntity> CreateHearingSystemInDatabase()
    {
        var hearingSystemEntity = await CreateHearingSystemEntity(_databaseFacade);

        var createEntityFactories = _baseContainer.ResolveMany<IEntityFactory>();

        foreach (var factory in createEntityFactories)
        {
            await factory.CreateEntity(hearingSystemEntity);
        }

        // Raised only after every factory has written its data, so a subscriber that reloads sees
        // the new system complete.
        HearingSystemCreatedInternal?.Invoke(this, EventArgs.Empty);

        return hearingSystemEntity;
    }

    public async Task CreateHearingSystemInDatabase(IEntityFactory entityFactory)
    {
        var hearingSystemEntity = await CreateHearingSystemInDatabase();
        // Runs after the registered factories, on the same entity, and after HearingSystemCreated
        // has already fired.
        await entityFactory.CreateEntity(hearingSystemEntity);
    }

    private static async Task<HearingSystemEntity> CreateHearingSystemEntity(IDatabaseFacade db)
    {
        var hearingSystemEntity = new HearingSystemEntity();
        // Inserted before any factory sees it, so the factories receive an entity that is already
        // stored.
        await db.InsertAsync(hearingSystemEntity);
        return hearingSystemEntity;
    }
}
