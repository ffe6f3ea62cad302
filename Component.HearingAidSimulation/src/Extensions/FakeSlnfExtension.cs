using System;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Speech in loud noise focus of a fake hearing system, kept in its stored rows.
    /// </summary>
    internal class FakeSlnfExtension : WritableExtension<Slnf>, ISlnfExtension
    {
        private readonly ISlnfRepository _repository;

        public FakeSlnfExtension(ISlnfRepository repository) : base(repository)
        {
            _repository = repository;
        }

        public event EventHandler<SlnfChangedArgs>? Changed;

        public async ValueTask<bool> CanGetAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.CanGetAsync(side);
        }

        protected override void RaiseChangedEvent(Side side, Slnf slnf)
        {
            Changed?.Invoke(this, new SlnfChangedArgs(side, slnf));
        }
    }
}
