using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.ViewModel.HearingActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.SocialActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.StepCounter;
using Component.Wellbeing.Contracts.Models;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// A dashboard tile: holds the content view model of its tile type and passes data on to it.
    /// </summary>
    public class TileViewModel : ViewModelBase
    {
        private TileContentViewModel _content;

        /// <summary>
        /// Creates the tile.
        /// </summary>
        public TileViewModel(IUiThreadService uiThreadService) : base(uiThreadService)
        {
        }

        /// <summary>
        /// The content shown in the tile; null before Initialize.
        /// </summary>
        public TileContentViewModel Content
        {
            get => _content;
            set => SetValue(ref _content, value);
        }

        /// <summary>
        /// Takes the registered content view model of the tile type and initializes it.
        /// </summary>
        public async Task Initialize(TileType tileType)
        {
            Content = (TileContentViewModel)Startup.ServiceProvider.GetRequiredService(GetTypeOfTileContentViewModel(tileType));
            await Content.Initialize();
        }

        /// <summary>
        /// Shows the data in the tile's content.
        /// </summary>
        public Task Update(WellbeingData wellbeingData) => Content?.Update(wellbeingData) ?? Task.CompletedTask;

        private static Type GetTypeOfTileContentViewModel(TileType tileType) => tileType switch
        {
            TileType.Movement => typeof(PhysicalActivityTileContentViewModel),
            TileType.DetailedMovement => typeof(PhysicalActivityDetailsTileContentViewModel),
            TileType.HearingActivity => typeof(HearingActivityTileContentViewModel),
            TileType.SocialActivity => typeof(SocialActivityTileContentViewModel),
            TileType.StepCounter => typeof(StepCounterTileContentViewModel),
            _ => throw new InvalidEnumArgumentException(nameof(tileType), (int)tileType, typeof(TileType))
        };
    }
}
