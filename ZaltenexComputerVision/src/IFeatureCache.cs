/*
 * Contract for storing feature objects under both a url and a photo id, with reads and deletes by
 * either key.
 */
namespace Zaltenex.ComputerVision
{
    public interface IFeatureCache
    {
        int CacheType { get; }

        void Write(string url, int photoId, object obj);

        object Read(string url);

        object Read(int photoId);

		void Delete(string url);

		void Delete(int photoId);
    }
}
