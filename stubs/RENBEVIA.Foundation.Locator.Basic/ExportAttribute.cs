// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Locator.Basic (not served by any registry).
namespace RENBEVIA.Foundation.Locator.Basic
{
    /// <summary>
    /// Marks a class as the implementation the locator exports for the service type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        /// <summary>
        /// The service type the class implements.
        /// </summary>
        public Type ServiceType { get; }
    }
}
