// Stand-in for JetEntityFrameworkProvider's JetProviderServices (the EF6 provider for Access).
// Queries and saves are built by the System.Data.SQLite EF6 provider and run as JetCommands.
// That provider cannot create databases, so the database-exists check and the table script used
// by Database.CreateIfNotExists() are done here: the database exists when its file holds every
// table of the model (iBase creates the file with its system tables first).
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;
using System.Text;

namespace JetEntityFrameworkProvider
{
    public class JetProviderServices : DbProviderServices
    {
        public static readonly JetProviderServices Instance = new JetProviderServices();

        private static readonly DbProviderServices SQLiteServices =
            (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = (SQLiteCommand)SQLiteServices.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            return CreateCommandDefinition(new JetCommand(command));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
            => SQLiteServices.GetProviderManifestToken(((JetConnection)connection).Inner);

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            => SQLiteServices.GetProviderManifest(manifestToken);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            if (!File.Exists(connection.DataSource))
                return false;

            var tables = new HashSet<string>();
            using (var jetConnection = new JetConnection(connection.ConnectionString))
            using (var command = jetConnection.CreateCommand())
            {
                jetConnection.Open();
                command.CommandText = "SELECT name FROM sqlite_master WHERE type='table'";
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        tables.Add(reader.GetString(0));
            }
            return GetEntitySets(storeItemCollection).All(entitySet => tables.Contains(GetTableName(entitySet)));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (var jetConnection = new JetConnection(connection.ConnectionString))
            using (var command = jetConnection.CreateCommand())
            {
                jetConnection.Open();
                command.CommandText = DbCreateDatabaseScript(null, storeItemCollection);
                command.ExecuteNonQuery();
            }
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();
            foreach (var entitySet in GetEntitySets(storeItemCollection))
            {
                var columns = entitySet.ElementType.Properties.Select(property =>
                    $"[{property.Name}] {property.TypeUsage.EdmType.Name}{(property.Nullable ? "" : " NOT NULL")}");
                var keys = entitySet.ElementType.KeyMembers.Select(key => $"[{key.Name}]");
                script.AppendLine($"CREATE TABLE [{GetTableName(entitySet)}] ({string.Join(", ", columns)}, PRIMARY KEY ({string.Join(", ", keys)}));");
            }
            return script.ToString();
        }

        private static IEnumerable<EntitySet> GetEntitySets(StoreItemCollection storeItemCollection)
            => storeItemCollection.GetItems<EntityContainer>().SelectMany(container => container.BaseEntitySets.OfType<EntitySet>());

        private static string GetTableName(EntitySet entitySet) => entitySet.Table ?? entitySet.Name;
    }
}
