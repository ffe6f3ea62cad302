using System.Threading.Tasks;

namespace Component.Contracts
{
    /// <summary>
    /// Supplies the app metadata.
    /// </summary>
    public interface IAppMetaDataProvider
    {
        Task<IAppMetaData> GetAppMetaData();
    }
}
