namespace Component.Contracts
{
    /// <summary>
    /// Holds the context of the connected hearing system.
    /// </summary>
    public interface IHearingAidContextProvider
    {
        IHearingAidContext HearingAidContext { get; }
    }
}
