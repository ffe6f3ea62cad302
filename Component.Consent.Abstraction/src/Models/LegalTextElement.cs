/*
 * One language's legal text with its title and version, all as plain strings.
 */
namespace Component.Consent.Abstraction.Models;

public class LegalTextElement
{
    public string Language { get; set; }
        
    public string Version { get; set; }
        
    public string Title { get; set; }
        
    public string Text { get; set; }
}
