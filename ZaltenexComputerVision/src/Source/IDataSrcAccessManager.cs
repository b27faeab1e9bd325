/*
 * Contract for locking a data source by url and base object, then unlocking it.
 */
namespace Zaltenex.ComputerVision.Source
{
    public interface IDataSrcAccessManager
    {
        DataSrc Lock(string url, object baseObject);

        void Unlock(DataSrc dataSrc);
    }
}
