/*
 * Holds left-side and right-side details of the connected hearing system and writes them as one
 * JSON object for Sentry through WriteTo. Blank platform values are replaced with
 * Platform.Unknown, both in PlatformString and in the serialized output. WriteTo emits only part
 * of the state: IsBinaural, the unique IDs, the family names and MonauralSide are settable here
 * but are not written to the JSON.
 */
using System;
using System.Text.Json;
using Component.Contracts;
using Component.Contracts.Models;
using Sentry;
using Sentry.Extensibility;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Maui.CrashReporting
{
    public class HearingAidContext : ISentryJsonSerializable, IHearingAidContext
    {
        public static readonly string Type = "Hearing System";

        public HearingAidContext()
        {

        }

        // Platform
        public string PlatformLeft { get; set; }
        public string PlatformRight { get; set; }
        /// <summary>
        /// Prefers the left platform, then the right, then Platform.Unknown. For example, left ""
        /// and right "X" gives "X", and both whitespace gives Unknown's name.
        /// </summary>
        public string PlatformString
        {
            get
            {
                if (string.IsNullOrWhiteSpace(PlatformLeft))

                {
                    return string.IsNullOrWhiteSpace(PlatformRight) ? RENBEVIA.Foundation.Shared.Abstractions.Models.Platform.Unknown.ToString() : PlatformRight.ToString();
                }
                else
                {
                    return PlatformLeft.ToString();
                }
            }
        }

        // Firmware Version
        public Version FirmwareVersionLeft { get; set; }
        public Version FirmwareVersionRight { get; set; }

        // Ruleset Version
        public Version RulesetVersionLeft { get; set; }
        public Version RulesetVersionRight { get; set; }

        //Serial Number
        public string SerialNumberLeft { get; set; }
        public string SerialNumberRight { get; set; }

        public bool IsBinaural { get; set; }
        public string UniqueIdLeft { get; set; }
        public string UniqueIdRight { get; set; }

        // Pairing Type
        public PairingType PairingType { get; set; }

        // Connected to Telecare
        public bool ConnectedToTelecare { get; set; }

        // Hearing Device Family
        public string ModelNameLeft { get; set; }
        public string ModelNameRight { get; set; }

        public string ManufacturerName { get; set; }

        public string FamilyLeft { get; set; }
        public string FamilyRight { get; set; }

        public string MonauralSide { get; set; }

        /// <summary>
        /// Writes one self-contained object. Start and end must stay paired, or the surrounding
        /// Sentry document becomes invalid JSON.
        /// </summary>
        public void WriteTo(Utf8JsonWriter writer, IDiagnosticLogger logger)
        {
            writer.WriteStartObject();
            // Blank or null platforms become Unknown's name rather than null, matching
            // PlatformString.
            writer.WriteString("ha_platform_l", string.IsNullOrWhiteSpace(PlatformLeft) ? RENBEVIA.Foundation.Shared.Abstractions.Models.Platform.Unknown.ToString() : PlatformLeft);
            writer.WriteString("ha_platform_r", string.IsNullOrWhiteSpace(PlatformRight) ? RENBEVIA.Foundation.Shared.Abstractions.Models.Platform.Unknown.ToString() : PlatformRight);
            // A null Version makes ToString() yield null, which Utf8JsonWriter writes as a JSON
            // null instead of throwing.
            writer.WriteString("ha_fw_l", FirmwareVersionLeft?.ToString());
            writer.WriteString("ha_fw_r", FirmwareVersionRight?.ToString());
            writer.WriteString("ha_rs_l", RulesetVersionLeft?.ToString());
            writer.WriteString("ha_rs_r", RulesetVersionRight?.ToString());
            // Null strings here are also written as JSON null.
            writer.WriteString("ha_serial_l", SerialNumberLeft);
            writer.WriteString("ha_serial_r", SerialNumberRight);
            // The enum is written by its member name, not its numeric value.
            writer.WriteString("ha_pairing", PairingType.ToString());
            writer.WriteBoolean("telecare_connected", ConnectedToTelecare);

            writer.WriteString("ha_model_l", ModelNameLeft);
            writer.WriteString("ha_model_r", ModelNameRight);

            writer.WriteString("ha_manufacturer", ManufacturerName);

            writer.WriteEndObject();
        }
    }
}
