/*
 * Pairs an error definition and its type with the text shown for it.
 */
namespace Component.HaDataProvider.Models
{
    public class ErrorMessage
    {
        public ErrorType ErrorType { get; set; }

        public ErrorDefinition ErrorDefinition { get; set; }

        public string ErrorText { get; set; }
    }
}
