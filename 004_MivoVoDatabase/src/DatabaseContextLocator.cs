/*
 * Holds one DatabaseContext for a data source and exposes it as Current; Reset swaps it for a
 * freshly opened one.
 */
using System.Data.Common;
using System.Data.Entity;

namespace MivoVo.Database
{
    public class DatabaseContextLocator
    {
        private DatabaseContext _dbContext;
        private static string _datasource;

        public DatabaseContext Current => _dbContext;

        public DatabaseContextLocator(string datasource)
        {
            _datasource = datasource;
            _dbContext = DatabaseContext.GetDatabaseContext(_datasource, false, false);
        }

        /// <summary>
        /// The old context is disposed before the new one is created, so callers must fetch Current
        /// again afterwards.
        /// </summary>
        public virtual void Reset()
        {
            _dbContext.Dispose();
            _dbContext = DatabaseContext.GetDatabaseContext(_datasource, false, false);
        }
    }
}
