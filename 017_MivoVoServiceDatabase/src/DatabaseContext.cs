using System.Data.Common;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using MivoVo.Service.Database.Models;

namespace MivoVo.Service.Database
{
    /// <summary>
    /// The licence service's data: client keys, their sessions and the events sent in them.
    /// </summary>
    public class DatabaseContext : DbContext
    {
        // The SQLite provider cannot create a database, so the tables are made here and EF only
        // reads and writes them.
        private const string CreateTablesSql =
            "CREATE TABLE IF NOT EXISTS Clients (Id INTEGER PRIMARY KEY AUTOINCREMENT, ClientKey nvarchar, ClientName nvarchar, CompanyName nvarchar, License nvarchar, Guid nvarchar, RegistrationCodeRequest nvarchar, ClientInfo nvarchar, UserName nvarchar, RegistrationDate datetime);" +
            "CREATE TABLE IF NOT EXISTS Sessions (Id INTEGER PRIMARY KEY AUTOINCREMENT, ClientId int NOT NULL, StartDate datetime NOT NULL, LastActivityDate datetime NOT NULL, Guid nvarchar, Active bit NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Events (Id INTEGER PRIMARY KEY AUTOINCREMENT, ClientId int NOT NULL, SessionId int NOT NULL, EventDate datetime NOT NULL, EventName nvarchar, EventValue int NOT NULL);";

        public DbSet<ClientItem> Clients { get; set; }
        public DbSet<SessionItem> Sessions { get; set; }
        public DbSet<EventItem> Events { get; set; }

        static DatabaseContext()
        {
            System.Data.Entity.Database.SetInitializer<DatabaseContext>(null);
        }

        private DatabaseContext(DbConnection connection) : base(connection, true)
        {
        }

        /// <summary>
        /// Opens the database file, creating the file, its folder and its tables when missing.
        /// </summary>
        public static DatabaseContext GetDatabaseContext(FileInfo databaseFileInfo)
        {
            databaseFileInfo.Directory.Create();

            var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = databaseFileInfo.FullName }.ConnectionString);
            connection.Open();

            using (var command = connection.CreateCommand())
            {
                command.CommandText = CreateTablesSql;
                command.ExecuteNonQuery();
            }

            return new DatabaseContext(connection);
        }
    }
}
