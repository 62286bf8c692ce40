/*
 * Registers System.Data.SQLite with Entity Framework 6 through code-based configuration. It maps
 * both provider names to their factories, takes EF provider services from the EF6 factory, and
 * installs a resolver that picks the factory for a connection.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace MivoVo.Database
{
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (System.Data.Entity.Core.Common.DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(System.Data.Entity.Core.Common.DbProviderServices)));
            // Pod Mono połączenie SQLite nie podaje swojej fabryki, więc EF dostaje ją stąd; inne
            // połączenia (np. EntityConnection) podają ją same.
            SetProviderFactoryResolver(new SQLiteProviderFactoryResolver());
        }

        private class SQLiteProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                // An SQLite connection gets the plain ADO.NET factory; any other connection falls
                // back to the DbProviderFactories lookup.
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
