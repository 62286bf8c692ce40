/*
 * Creates, for each model type that the context maps to a data table, a companion table named
 * "_<table>_NextID" with one NextId row seeded with 1, plus indexes on fields flagged for search.
 * It can later write each table's current id back into that row. The constructor opens its own
 * JetConnection, and every command runs on it until Dispose closes and releases it. Both public
 * methods take a set of entity types and skip any type the context has no table metadata for, so
 * calls belong between construction and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using JetEntityFrameworkProvider;

using MivoVo.iBase.Common.Attributes;

namespace MivoVo.iBase.Database
{
    /// <summary>
    ///     Creates NEXT ID tables and SQL Indexes
    /// </summary>
    public class SequenceTablesAndIndexesManager : IDisposable
    {
        /// <summary>
        ///     Connection to execute
        /// </summary>
        private JetConnection _connection;

        /// <summary>
        ///     DatabaseContext instance
        /// </summary>
        private readonly DatabaseContext _context;

        /// <summary>
        ///     Creates instance of SequenceTablesAndIndexesManager
        /// </summary>
        public SequenceTablesAndIndexesManager(DatabaseContext context)
        {
            _context = context;
            // A new connection is built from the context's connection string instead of reusing
            // the context's connection object, and it stays open for the object's whole lifetime.
            _connection = new JetConnection(context.Database.Connection.ConnectionString);
            _connection.Open();
        }

        /// <summary>
        ///     Adds sequence tables and Indexes based on given Model types
        /// </summary>
        /// <param name="modelEntities"></param>
        public void AddSequenceTablesAndIndexes(HashSet<Type> modelEntities)
        {
            foreach (var type in modelEntities)
                AddSequenceTableAndIndexes(type);
        }

        /// <summary>
        ///     Updates sequence table (last used Sequence ID)
        /// </summary>
        public void UpdateSequenceTables(HashSet<Type> modelEntities)
        {
            foreach (var type in modelEntities)
                UpdateSequenceTable(type);
        }

        /// <summary>
        ///     Adds sequence table and Indexes for given type
        /// </summary>
        /// <param name="type"></param>
        private void AddSequenceTableAndIndexes(Type type)
        {
            // Takes the first FieldMetadata, inherited ones included, from each public instance
            // property. Properties without one yield null and are filtered out. The query is lazy,
            // so the reflection runs when the overload below iterates it.
            var metadata = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => p.GetCustomAttributes(typeof(FieldMetadata), true)
                    .FirstOrDefault() as FieldMetadata)
                .Where(fm => fm != null);

            var dataTableMetadata = _context.GetDataTableMetadata(type);
            // A null result means the type has no mapped table, so no sequence table or index is
            // created for it.
            if (dataTableMetadata != null) AddSequenceTableAndIndexes(dataTableMetadata, metadata);
        }

        /// <summary>
        ///     Updates sequence table
        /// </summary>
        /// <param name="type"></param>
        private void UpdateSequenceTable(Type type)
        {
            var metadata = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => p.GetCustomAttributes(typeof(FieldMetadata), true)
                    .FirstOrDefault() as FieldMetadata)
                .Where(fm => fm != null);

            var dataTableMetadata = _context.GetDataTableMetadata(type);
            if (dataTableMetadata != null) UpdateSequenceTable(dataTableMetadata);
        }

        /// <summary>
        ///     Adds sequence table and Indexes for given type
        /// </summary>
        private void AddSequenceTableAndIndexes(
            DataTableMetadata dataTableMetadata,
            IEnumerable<FieldMetadata> fieldsMetadata)
        {
            using (var command = _connection.CreateCommand())
            {
                // For physical table "Orders" this creates "[_Orders_NextID]". CREATE TABLE raises
                // an error if that table already exists, so repeating this against the same
                // database stops before seeding and indexing.
                command.CommandText =
                    "CREATE TABLE [_" + dataTableMetadata.PhysicalTableName + "_NextID] (NextId INTEGER)";
                command.ExecuteNonQuery();

                // Seeds the single row with 1. UpdateSequenceTable later overwrites this row and
                // never inserts another one.
                command.CommandText =
                    "INSERT INTO [_" + dataTableMetadata.PhysicalTableName + "_NextID] (NextID) VALUES (1)";
                command.ExecuteNonQuery();

                foreach (var fieldMetadata in fieldsMetadata)
                {
                    // Only fields marked Search get an index. All other fields are skipped.
                    if (!fieldMetadata.Search)
                        continue;

                    // The match ignores case, so "unique_id" also gets the unique index
                    // "PK_<table>". Every other searchable field gets a non-unique "IX_<field>"
                    // index, whose name carries the field name but not the table name.
                    if (fieldMetadata.PhysicalName.Equals("Unique_ID", StringComparison.InvariantCultureIgnoreCase))
                        command.CommandText = "CREATE UNIQUE INDEX [PK_" + dataTableMetadata.PhysicalTableName +
                                              "] ON [" + dataTableMetadata.PhysicalTableName + "] ([" +
                                              fieldMetadata.PhysicalName + "])";
                    else
                        command.CommandText = "CREATE INDEX [IX_" + fieldMetadata.PhysicalName +
                                              "] ON [" + dataTableMetadata.PhysicalTableName + "] ([" +
                                              fieldMetadata.PhysicalName + "])";

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        ///     Updates sequence table
        /// </summary>
        private void UpdateSequenceTable(DataTableMetadata dataTableMetadata)
        {
            using (var command = _connection.CreateCommand())
            {
                // Sets NextId in every row of the table, which the add step leaves with one row.
                // For example, table "Orders" with CurrentId 42 gives "UPDATE [_Orders_NextID] SET
                // NextId=42".
                command.CommandText =
                    string.Format("UPDATE [_{0}_NextID] SET NextId={1}",
                        dataTableMetadata.PhysicalTableName, dataTableMetadata.CurrentId);

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        ///     Disposes object
        /// </summary>
        public void Dispose()
        {
            // The null check and the later null assignment let Dispose run more than once without
            // touching a released connection.
            if (_connection != null)
            {
                if (_connection.State == ConnectionState.Open)
                    _connection.Close();

                _connection.Dispose();
                _connection = null;
            }
        }
    }
}
