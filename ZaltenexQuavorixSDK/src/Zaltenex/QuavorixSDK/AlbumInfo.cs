namespace Zaltenex.QuavorixSDK
{
    /// <summary>An album as the album list shows it; two are the same album when their paths are equal.</summary>
    public class AlbumInfo
    {
        public AlbumInfo(string bucketId, string albumName, string albumPath)
        {
            BucketId = bucketId;
            AlbumName = albumName;
            AlbumPath = albumPath;
        }

        public string BucketId { get; private set; }

        public string AlbumName { get; private set; }

        public string AlbumPath { get; private set; }

        public override bool Equals(object obj)
        {
            AlbumInfo other = obj as AlbumInfo;
            return other != null && other.AlbumPath == AlbumPath;
        }

        public override int GetHashCode()
        {
            return AlbumPath == null ? 0 : AlbumPath.GetHashCode();
        }

        public override string ToString()
        {
            return AlbumName;
        }
    }
}
