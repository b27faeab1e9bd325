using System;
using System.IO;
using SQLite;

namespace Zaltenex.Data
{
    /// <summary>The SDK's SQLite database: opened on first use, with every table it stores.</summary>
    public static class DataBaseManager
    {
        static readonly object gate = new object();
        static string databasePath;
        static SQLiteConnection connection;
        static bool firstTime;

        /// <summary>
        /// The database file (by default quavorix.db3 in the app's files folder, HOME); setting it
        /// closes the open database, the next use opens the new one.
        /// </summary>
        public static string DatabasePath
        {
            get { return databasePath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "quavorix.db3"); }
            set
            {
                lock (gate)
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                    databasePath = value;
                }
            }
        }

        /// <summary>The open database (all callers share it; sqlite-net serialises their calls).</summary>
        public static SQLiteConnection Connection
        {
            get
            {
                lock (gate)
                {
                    if (connection == null)
                    {
                        string path = DatabasePath;
                        firstTime = !File.Exists(path);
                        connection = new SQLiteConnection(path);
                        connection.CreateTable<StoryDB>();
                        connection.CreateTable<HintDB>();
                        connection.CreateTable<WebImageDB>();
                        connection.CreateTable<BrandedThemeDB>();
                        connection.CreateTable<UserInfoDB>();
                    }
                    return connection;
                }
            }
        }

        /// <summary>True when this run of the app created the database, i.e. the app had never run before.</summary>
        public static bool IsFirstTimeUsingApp()
        {
            lock (gate)
            {
                if (connection == null)
                {
                    SQLiteConnection opened = Connection;
                }
                return firstTime;
            }
        }
    }
}
