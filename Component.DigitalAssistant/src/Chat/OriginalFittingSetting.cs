/*
 * Holds a snapshot of one actor's fitting-related settings under a fitting id: two strength
 * values, three class-based frequency offset sets and an Sbss value. The properties are get-only
 * and assigned once in the constructor, and CreateFromActorSettings fills them from an
 * ActorSettings instance.
 */
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Chat
{
    public class OriginalFittingSetting
    {
        public string FittingId { get; }
        public string NaturalFocusStrength { get; }
        public string OwnVoiceStrength { get; }
        public ClassBasedFrequencyOffset CbfsGainOffsets { get; }
        public ClassBasedFrequencyOffset CbfsCr1Offsets { get; }
        public ClassBasedFrequencyOffset CbfsCr2Offsets { get; }
        public Sbss Sbss { get; }

        /// <summary>
        /// Maps CBFS_GainOffsets, CBFS_CR1Offsets and CBFS_CR2Offsets onto the Cbfs properties in
        /// that order. Nothing is checked, so a null actorSetting throws NullReferenceException on
        /// the first property access.
        /// </summary>
        public static OriginalFittingSetting CreateFromActorSettings(ActorSettings actorSetting, string fittingId)
        {
            return new OriginalFittingSetting(fittingId, actorSetting.NaturalFocusStrength,
                                                          actorSetting.OwnVoiceStrength,
                                                          actorSetting.CBFS_GainOffsets,
                                                          actorSetting.CBFS_CR1Offsets,
                                                          actorSetting.CBFS_CR2Offsets,
                                                          actorSetting.Sbss);
        }

        public OriginalFittingSetting(string fittingId, string naturalFocusStrength, string ownVoiceStrength, ClassBasedFrequencyOffset cbfsGainOffsets, ClassBasedFrequencyOffset cbfsCr1Offsets, ClassBasedFrequencyOffset cbfsCr2Offsets, Sbss sbss)
        {
            FittingId = fittingId;
            NaturalFocusStrength = naturalFocusStrength;
            OwnVoiceStrength = ownVoiceStrength;
            CbfsGainOffsets = cbfsGainOffsets;
            CbfsCr1Offsets = cbfsCr1Offsets;
            CbfsCr2Offsets = cbfsCr2Offsets;
            Sbss = sbss;
        }
    }
}
