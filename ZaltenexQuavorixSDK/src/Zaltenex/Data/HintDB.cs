/*
 * Keeps the hints the user dismissed as one row per hint id in the SDK database.
 */
using SQLite;

namespace Zaltenex.Data
{
    /// <summary>A hint the user asked not to be shown again.</summary>
    [Table("RemovedHint")]
    public class HintDB
    {
        [PrimaryKey]
        public int HintId { get; set; }

        public static bool WasHintRemoved(int hintId)
        {
            return DataBaseManager.Connection.Find<HintDB>(hintId) != null;
        }

        public static void InsertRemovedHint(int hintId)
        {
            // Replacing rather than inserting keeps a second dismissal of the same id from failing
            // on the key.
            DataBaseManager.Connection.InsertOrReplace(new HintDB { HintId = hintId });
        }
    }
}
