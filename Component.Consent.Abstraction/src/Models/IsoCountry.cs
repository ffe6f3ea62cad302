/*
 * Country described by its English short name and two-letter code.
 */
namespace Component.Consent.Abstraction.Models;

public class IsoCountry
{
    public string EnglishShortName { get; set; }

    public string Alpha2Code { get; set; }
}
