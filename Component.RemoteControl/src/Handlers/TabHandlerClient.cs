/*
 * Builds the chain in order: directional hearing, streaming, sound balance, tinnitus, volume. The
 * client itself only forwards. Each visible link overwrites ParentTab, so the last visible link
 * wins. For example, with streaming and tinnitus visible, the result is Tinnitus. If nothing is
 * visible, the previous run's value remains.
 */
namespace Component.RemoteControl.Handlers;

internal class TabHandlerClient : TabHandler
{
    internal TabHandlerClient()
    {
        var directionalHearingTabHandler = new DirectionalHearingTabHandler();
        SetSuccessorRule(directionalHearingTabHandler);

        var streamingTabHandler = new StreamingTabHandler();
        directionalHearingTabHandler.SetSuccessorRule(streamingTabHandler);

        var soundBalanceTabHandler = new SoundBalanceTabHandler();
        streamingTabHandler.SetSuccessorRule(soundBalanceTabHandler);

        var tinnitusTabHandler = new TinnitusTabHandler();
        soundBalanceTabHandler.SetSuccessorRule(tinnitusTabHandler);

        var crosBiCrosAndVolumeTabHandler = new VolumeTabHandler();
        tinnitusTabHandler.SetSuccessorRule(crosBiCrosAndVolumeTabHandler);
    }
}
