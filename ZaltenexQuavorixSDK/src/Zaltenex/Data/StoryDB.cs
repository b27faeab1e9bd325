using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Zaltenex.Data
{
    /// <summary>A saved story (the user's or an automatic one): its timeline, photos, settings and cover.</summary>
    [Table("Story")]
    public class StoryDB
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>Made by the app (smart albums) rather than by the user.</summary>
        public bool IsAuto { get; set; }

        public DateTime Timestamp { get; set; }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        /// <summary>The cover as JPEG.</summary>
        public byte[] CoverImage { get; set; }

        /// <summary>The serialized AnimationTemplateTimeline.</summary>
        public byte[] Timeline { get; set; }

        /// <summary>The serialized List of GeoTimeRecord the story was clustered from.</summary>
        public byte[] Records { get; set; }

        public string AlbumName { get; set; }

        public string MusicUrl { get; set; }

        public bool GeoTaggedOnly { get; set; }

        public bool ForceChronology { get; set; }

        public bool ShowDates { get; set; }

        public bool ShowMaps { get; set; }

        public bool UseLocations { get; set; }

        /// <summary>A ThemeName.</summary>
        public int Theme { get; set; }

        public string BrandedTheme { get; set; }

        /// <summary>Seconds.</summary>
        public float Duration { get; set; }

        public bool Seen { get; set; }

        /// <summary>The user edited the story's chapters or titles.</summary>
        public bool Editted { get; set; }

        /// <summary>The user chose the story's music.</summary>
        public bool EditedMusic { get; set; }

        /// <summary>The story with this id; null when there is none.</summary>
        public static StoryDB GetStory(int id)
        {
            return DataBaseManager.Connection.Find<StoryDB>(id);
        }

        /// <summary>Whether the story has been played; false when there is no such story.</summary>
        public static bool GetStorySeen(int id)
        {
            return DataBaseManager.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM Story WHERE ID = ? AND Seen = 1", id) > 0;
        }

        /// <summary>The ids of the automatic or the user's stories, newest first.</summary>
        public static List<int> GetStoriesIDs(bool auto)
        {
            return DataBaseManager.Connection.Table<StoryDB>().Where(s => s.IsAuto == auto).OrderByDescending(s => s.Timestamp).ToList().Select(s => s.ID).ToList();
        }

        /// <summary>Stores a new story and returns its id (also set on the story).</summary>
        public static int InsertStory(StoryDB story)
        {
            DataBaseManager.Connection.Insert(story);
            return story.ID;
        }

        public static void UpdateStory(StoryDB story)
        {
            DataBaseManager.Connection.Update(story);
        }

        public static void DeleteStory(int id)
        {
            DataBaseManager.Connection.Delete<StoryDB>(id);
        }
    }
}
