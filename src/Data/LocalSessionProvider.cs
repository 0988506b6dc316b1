/*
 * Keeps the signed-in user as a row in a local SQLite table obtained from the platform ISQLite
 * service. Insertion is guarded so the table holds one user at most, and logout removes it. The
 * table is created when the singleton is first built.
 */
using System;
using LanriZo.Plumbing.Services;
using Xamarin.Forms;
using SQLite;
using System.Linq;
using LanriZo.Domain;

namespace LanriZo.Data
{
    public class LocalSessionProvider
    {
        public static LocalSessionProvider Instance
        {
            get
            {
                return instance.Value;
            }
        }


        SQLiteConnection database;

        public LocalSessionProvider() {
            database = DependencyService.Get<ISQLite>().GetConnection();
            // sqlite-net creates the table only if it does not already exist.
            database.CreateTable<UserRequest>();
        }

        public UserRequest getLocalUser()
        {
            // Returns null when no user is stored.
            return database.Table<UserRequest>().FirstOrDefault();
        }

        public void RemoveLocalUser()
        {
            database.DeleteAll<UserRequest>();
        }

        public void InsertCurrentUser(UserRequest current)
        {

            // Does nothing when a row already exists, so a new user is stored only after
            // RemoveLocalUser.
            if (database.Table<UserRequest>().FirstOrDefault() == null)
            {
                database.Insert(current);
            }
        }

        private static readonly Lazy<LocalSessionProvider> instance = new Lazy<LocalSessionProvider>(() => new LocalSessionProvider());
    }
}
