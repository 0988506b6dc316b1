using System;
using System.IO;
using LanriZo.Plumbing.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SQLiteService))]

namespace LanriZo.Plumbing.Services
{
    /// <summary>
    /// The local database: a SQLite file in the app's personal folder.
    /// </summary>
    public class SQLiteService : ISQLite
    {
        public SQLite.SQLiteConnection GetConnection()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return new SQLite.SQLiteConnection(Path.Combine(folder, "LanriZo.db3"));
        }
    }
}
