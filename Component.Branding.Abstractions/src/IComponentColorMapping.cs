namespace Component.Branding.Abstractions
{
    /// <summary>
    /// A component's colour slots; every property is a System.Drawing.Color.
    /// </summary>
    public interface IComponentColorMapping
    {
    }
}
