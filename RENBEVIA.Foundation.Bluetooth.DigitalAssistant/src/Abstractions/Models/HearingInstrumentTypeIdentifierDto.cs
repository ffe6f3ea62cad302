namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;

/// <summary>
///     HearingInstrumentTypeIdentifierDto.
/// </summary>
public class HearingInstrumentTypeIdentifierDto
{
    /// <summary>
    ///     gets or sets the identified HI type high.
    /// </summary>
    public uint IdentifiedHiTypeHigh { get; set; }

    /// <summary>
    ///     gets or sets the identified HI type low.
    /// </summary>
    public uint IdentifiedHiTypeLow { get; set; }

    /// <summary>
    ///     gets or sets the identified  company code.
    /// </summary>
    public uint IdentifiedCompanyCode { get; set; }

    /// <summary>
    ///     gets or sets the configured receiver size.
    /// </summary>
    public uint ConfiguredReceiverSize { get; set; }

    /// <summary>
    ///     Returns the context info as string.
    /// </summary>
    /// <returns>The context info as string.</returns>
    public override string ToString()
    {
        // All four values print as raw unsigned decimals with no separator after the last one. The
        // order differs from the order the properties are declared in.
        return $"IdentifiedHiTypeHigh: {IdentifiedHiTypeHigh}; IdentifiedHiTypeLow: {IdentifiedHiTypeLow}; IdentifiedCompanyCode: {IdentifiedCompanyCode}; ConfiguredReceiverSize: {ConfiguredReceiverSize}";
    }
}
