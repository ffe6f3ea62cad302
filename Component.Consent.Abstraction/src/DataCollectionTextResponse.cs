/*
 * Maps a per-language legal-text dictionary to an array of LegalTextElement values.
 */
namespace Component.Consent.Abstraction;

using System.Collections.Generic;
using System.Linq;
using Component.Consent.Abstraction.Models;

public class DataCollectionTextResponse
{
    public string Identifier { get; set; }

    public Dictionary<string, LegalText> LegalText { get; set; }
        
    /// <summary>
    /// Each key becomes Language, the array order follows dictionary enumeration, and a null
    /// LegalText yields null rather than an empty array.
    /// </summary>
    public LegalTextElement[] LegalTextElements() {
        return LegalText?.Select(x => new LegalTextElement {
            Language = x.Key,
            Title = x.Value.Title,
            Text = x.Value.Text,
            Version = x.Value.Version
        }).ToArray();
    }
}

public class LegalText
{
    public string Version { get; set; }
        
    public string Title { get; set; }
        
    public string Text { get; set; }
}
