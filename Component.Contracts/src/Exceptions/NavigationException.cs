using System;

namespace Component.Contracts.Exceptions
{
    /// <summary>
    /// A navigation request that cannot be carried out.
    /// </summary>
    public class NavigationException : Exception
    {
        public NavigationException(string message) : base(message)
        {
        }
    }
}
