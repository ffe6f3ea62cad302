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
    /// Temporary mode of a fake hearing system, kept in its stored rows.
    /// </summary>
    internal class FakeThisExtension : WritableExtension<TemporaryHearingInstrumentSetting>, ITemporaryHearingInstrumentSettingsExtension
    {
        private readonly IThisRepository _repository;

        public FakeThisExtension(IThisRepository repository) : base(repository)
        {
            _repository = repository;
        }

        public event EventHandler<TemporaryHearingInstrumentSettingChangedArgs>? Changed;

        public async Task<ModeLimitations> CanBeEnabledAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.CanBeEnabledAsync(side);
        }

        protected override void RaiseChangedEvent(Side side, TemporaryHearingInstrumentSetting setting)
        {
            Changed?.Invoke(this, new TemporaryHearingInstrumentSettingChangedArgs(side, setting));
        }
    }
}
