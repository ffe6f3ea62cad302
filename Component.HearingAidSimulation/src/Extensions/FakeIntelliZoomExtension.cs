/*
 * Simulates the IntelliZoom setting through a program-dependent base extension, which receives
 * both the IntelliZoom repository and the program repository.
 */
using System;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    internal class FakeIntelliZoomExtension : ProgramDependentExtension<IntelliZoom>, IIntelliZoomExtension
    {
        public FakeIntelliZoomExtension(IRepository<IntelliZoom> repository,
                                        IProgramRepository programRepository) : base(repository, programRepository)
        {
        }

        /// <summary>
        /// Hides the base Changed member. The override raises only this event and tags the value
        /// with its side, so listeners attached through the base type are not reached.
        /// </summary>
        public new event EventHandler<IntelliZoomChangedArgs> Changed;

        protected override void RaiseChangedEvent(Side side, IntelliZoom intelliZoom)
        {
            Changed?.Invoke(this, new IntelliZoomChangedArgs(side, intelliZoom));
        }
    }
}
