using System;

namespace Component.Contracts.DependencyInjection
{
    /// <summary>
    /// Marks a registered class whose instance is created when the container is built rather than on
    /// first use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PrecreateInstanceAttribute : Attribute
    {
    }
}
