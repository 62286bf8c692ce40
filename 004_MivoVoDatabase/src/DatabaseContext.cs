/*
 * Opens one SQLite file per project through Entity Framework. A missing project file is created as
 * a copy of a template built from a schema script, and an existing file can be rebuilt from that
 * template with its rows carried over. GetDatabaseContext resolves the path, creates or refreshes
 * the template or project file as its flags ask, and only then returns a context on that file. The
 * context stores named parameters as MetadataItem rows. It turns a parsed gazette document into a
 * tree of sections, tables and objects under a DocumentItem, and deletes documents. It also runs
 * raw SQL into untyped DataTables over the context's own connection.
 */
using MivoVo.Common.Models;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Msg;
using MivoVo.Common.Models.Nkw;
using MivoVo.Document.Msg;
using MivoVo.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace MivoVo.Database
{
    /// <summary>
    /// Skład projektu: jeden plik SQLite na projekt w folderze Projekty obok programu. Szablon
    /// "_template" powstaje ze skryptu Resources/Schema.sql, a nowy skład jest jego kopią.
    /// </summary>
    public partial class DatabaseContext : DbContext
    {
        /// <summary>
        /// A project with exactly this name is the template itself: GetDatabaseContext builds it
        /// from the script instead of copying it.
        /// </summary>
        private const string TemplateName = "_template";

        /// <summary>
        /// A static constructor runs once, before the first instance or static member of the type
        /// is used, so the null initializer is in place before any context opens a file. The schema
        /// therefore has to be in the file already.
        /// </summary>
        static DatabaseContext()
        {
            // Dostawca SQLite dla EF6 nie tworzy baz; schemat daje skrypt.
            System.Data.Entity.Database.SetInitializer<DatabaseContext>(null);
        }

        /// <summary>
        /// Private, so every context comes from GetDatabaseContext, which has checked that the file
        /// exists. Passing true makes the context own and dispose the connection. Foreign Keys=True
        /// enables SQLite's per-connection constraint checks, which the script and update
        /// connections below do not request.
        /// </summary>
        private DatabaseContext(string filePath)
            : base(new SQLiteConnection($"Data Source={filePath};Foreign Keys=True"), true)
        {
        }

        /// <summary>
        /// MetadataItem has no property like this, so it is registered in OnModelCreating and
        /// reached through Set&lt;MetadataItem&gt;().
        /// </summary>
        public DbSet<DocumentItem> Documents { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without a DbSet, this call is what puts MetadataItem into the model, so that Find in
            // the parameter methods works.
            modelBuilder.Entity<MetadataItem>();
            // Dwie relacje między obiektem a atrybutem (atrybuty obiektu i obiekty podrzędne atrybutu).
            modelBuilder.Entity<KrsAttributeItem>().HasRequired(a => a.KrsObject).WithMany(o => o.KrsAttributes).HasForeignKey(a => a.KrsObjectId);
            // Together with the required object-to-attribute link above, this lets a KRS attribute
            // own child objects. Deleting an attribute cascades to those objects, so the tree
            // object → attribute → object is removed branch by branch.
            modelBuilder.Entity<KrsObjectItem>().HasOptional(o => o.KrsAttribute).WithMany(a => a.KrsObjects).HasForeignKey(o => o.KrsAttributeId).WillCascadeOnDelete(true);
            // A KRS object hangs either under an attribute or directly under a table. Both keys
            // are optional and both cascade.
            modelBuilder.Entity<KrsObjectItem>().HasOptional(o => o.KrsTable).WithMany(t => t.KrsObjects).HasForeignKey(o => o.KrsTableId).WillCascadeOnDelete(true);
            // The Nkw entities repeat the Krs tree shape one for one.
            modelBuilder.Entity<NkwAttributeItem>().HasRequired(a => a.NkwObject).WithMany(o => o.NkwAttributes).HasForeignKey(a => a.NkwObjectId);
            modelBuilder.Entity<NkwObjectItem>().HasOptional(o => o.NkwAttribute).WithMany(a => a.NkwObjects).HasForeignKey(o => o.NkwAttributeId).WillCascadeOnDelete(true);
            modelBuilder.Entity<NkwObjectItem>().HasOptional(o => o.NkwTable).WithMany(t => t.NkwObjects).HasForeignKey(o => o.NkwTableId).WillCascadeOnDelete(true);
            // Msg objects sit only under tables, as AddMsg builds them.
            modelBuilder.Entity<MsgObjectItem>().HasOptional(o => o.MsgTable).WithMany(t => t.MsgObjects).HasForeignKey(o => o.MsgTableId).WillCascadeOnDelete(true);
        }

        /// <summary>
        /// create: brakujący skład powstaje z szablonu (szablon ze skryptu). update: skład zostaje
        /// przebudowany według szablonu z zachowaniem danych (szablon ponownie ze skryptu).
        /// </summary>
        public static DatabaseContext GetDatabaseContext(string projectName, bool create, bool update)
        {
            // Besides building the path, GetFilePath creates the Projekty folder, so copying into
            // it cannot fail for want of the folder.
            var filePath = GetFilePath(projectName);
            // The template is rebuilt from the script when create is set and either update is set
            // or the file is missing. With create=true and update=false, an existing template is
            // kept as it is.
            if (projectName == TemplateName)
            {
                if (create && (update || !File.Exists(filePath)))
                    CreateTemplate(filePath);
            }
            else if (!File.Exists(filePath))
            {
                // A missing project is only made when create is set, and update does not matter
                // here because a fresh copy already matches the template. An existing project with
                // update set is rebuilt by UpdateFromTemplate.
                if (create)
                    File.Copy(GetTemplatePath(), filePath);
            }
            else if (update)
                UpdateFromTemplate(filePath);

            // This catches a missing project with create=false and a missing template with
            // create=false.
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"Brak składu projektu {projectName}", filePath);

            return new DatabaseContext(filePath);
        }

        private static string GetFilePath(string projectName)
        {
            var directory = ApplicationLocationProvider.GetSubDirectoryPath("Projekty");
            Directory.CreateDirectory(directory);
            // For project "Abc" this gives <program folder>\Projekty\Abc.sqlite.
            return Path.Combine(directory, projectName + ".sqlite");
        }

        private static string GetTemplatePath()
        {
            // This call makes the template only if it is missing (update=false), so an existing
            // template is reused. The context is disposed at once because only the file is needed.
            GetDatabaseContext(TemplateName, true, false).Dispose();
            return GetFilePath(TemplateName);
        }

        private static void CreateTemplate(string filePath)
        {
            // Deleting first makes the script run on an empty file, so its CREATE statements meet
            // no existing tables.
            if (File.Exists(filePath))
                File.Delete(filePath);
            // The whole script goes into a single command text.
            var script = File.ReadAllText(ApplicationLocationProvider.GetSubDirectoryPath("Resources", "Schema.sql"));
            using (var connection = new SQLiteConnection($"Data Source={filePath}"))
            {
                connection.Open();
                using (var command = new SQLiteCommand(script, connection))
                    command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stary skład zostaje zastąpiony kopią szablonu, do której przechodzą wiersze wspólnych
        /// tabel i kolumn; parametr DatabaseVersion zostaje z szablonu.
        /// </summary>
        private static void UpdateFromTemplate(string filePath)
        {
            // The old file is moved aside under .old. Any .old left from an earlier run is removed
            // first, because File.Move fails when the destination exists.
            var oldFilePath = filePath + ".old";
            if (File.Exists(oldFilePath))
                File.Delete(oldFilePath);
            File.Move(filePath, oldFilePath);
            File.Copy(GetTemplatePath(), filePath);

            using (var connection = new SQLiteConnection($"Data Source={filePath}"))
            {
                connection.Open();
                // Attaching the old file puts both databases on one connection as main and old, so
                // rows can be copied with a single INSERT … SELECT per table.
                Execute(connection, "ATTACH DATABASE @path AS old", oldFilePath);
                // SQLite's internal tables, such as sqlite_sequence, are excluded from main.
                // Because of the intersection, the old list needs no such filter.
                var tables = Select(connection, "SELECT name FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'", null);
                var oldTables = Select(connection, "SELECT name FROM old.sqlite_master WHERE type = 'table'", null);
                // Only tables present in both files are copied. Tables found only in the template
                // stay as the template has them, and tables found only in the old file are dropped
                // with it.
                foreach (var table in tables.Intersect(oldTables))
                {
                    // The column list is the intersection of both tables' columns. For example,
                    // main (Id, Name, Note) and old (Id, Name, Extra) copy "Id" and "Name", while
                    // Note gets its default from the schema.
                    var columns = Select(connection, "SELECT name FROM pragma_table_info(@table, 'main')", table)
                        .Intersect(Select(connection, "SELECT name FROM pragma_table_info(@table, 'old')", table))
                        .Select(c => $"\"{c}\"");
                    var columnList = string.Join(", ", columns);
                    // INSERT OR IGNORE skips old rows that clash with template rows on a unique or
                    // primary key, so template rows such as the DatabaseVersion parameter win.
                    // Foreign keys are not enabled on this connection, so the order of tables from
                    // sqlite_master does not matter.
                    Execute(connection, $"INSERT OR IGNORE INTO main.\"{table}\" ({columnList}) SELECT {columnList} FROM old.\"{table}\"", null);
                }
                Execute(connection, "DETACH DATABASE old", null);
            }
            // The .old file is deleted only when every step succeeded. An exception earlier leaves
            // it beside a partly filled new file.
            File.Delete(oldFilePath);
        }

        private static void Execute(SQLiteConnection connection, string sql, string value)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@path", value);
                command.ExecuteNonQuery();
            }
        }

        private static List<string> Select(SQLiteConnection connection, string sql, string table)
        {
            var result = new List<string>();
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@table", table);
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add(reader.GetString(0));
            }
            return result;
        }

        #region Parameters

        public string GetParameterValue(string name)
        {
            // Find looks up by key, first among entities the context already tracks, and returns
            // null when no row matches, so a missing parameter reads as null.
            return Set<MetadataItem>().Find(name)?.Value;
        }

        /// <summary>
        /// This inserts or updates, then saves at once. SaveChanges also writes any other pending
        /// changes of this context.
        /// </summary>
        public void SaveParameterValue(string name, string value)
        {
            var item = Set<MetadataItem>().Find(name);
            if (item == null)
                Set<MetadataItem>().Add(new MetadataItem { Name = name, Value = value });
            else
                item.Value = value;
            SaveChanges();
        }

        #endregion

        #region Documents

        public DocumentItem GetDocumentByDocumentId(string documentId)
        {
            // The query runs in SQL and returns null when no document has this number.
            return Documents.FirstOrDefault(d => d.DocumentNumber == documentId);
        }

        /// <summary>
        /// Passing saveChanges=false lets callers add several items and save them in one
        /// SaveChanges.
        /// </summary>
        public void AddDocument(DocumentItem documentItem, bool saveChanges)
        {
            Documents.Add(documentItem);
            if (saveChanges)
                SaveChanges();
        }

        /// <summary>
        /// Zapisany dokument usuwa baza razem ze wszystkim, co od niego zależy (klucze obce z
        /// kaskadą). Dokument jeszcze niezapisany (błąd zapisu) zostaje odłączony razem z
        /// dodanymi do niego wierszami.
        /// </summary>
        public void DeleteDocument(DocumentItem documentItem, bool saveChanges)
        {
            // A document in the Added state was never saved, so removing it would not touch the
            // database. Instead every Added entry is detached, including any pending additions not
            // linked to this document.
            if (Entry(documentItem).State == EntityState.Added)
            {
                // ToList takes a snapshot because changing entry states while enumerating the
                // change tracker is not allowed.
                foreach (var entry in ChangeTracker.Entries().Where(e => e.State == EntityState.Added).ToList())
                    entry.State = EntityState.Detached;
                return;
            }
            Documents.Remove(documentItem);
            if (saveChanges)
                SaveChanges();
        }

        /// <summary>
        /// AddMsg builds the whole tree in memory under helper.DocumentItem. Section, table and
        /// object numbers are 1-based, taken from the list count just before each add.
        /// </summary>
        public void AddMsg(DocumentItemHelper helper, MsgDocument msgDocument, bool saveChanges)
        {
            var documentItem = helper.DocumentItem;
            // Any sections already on the item are replaced, not merged.
            documentItem.MsgSections = new List<MsgSectionItem>();
            foreach (var section in msgDocument.Sections)
            {
                // Number keeps the text up to and including the dot of the first ". ", so "XV.
                // Wpisy" gives "XV.". A name without ". " gives null.
                var sectionItem = new MsgSectionItem
                {
                    Title = section.SectionName,
                    // Numer rozdziału to jego numer rzymski z kropką, np. "IV.".
                    Number = section.SectionName.Contains(". ") ? section.SectionName.Substring(0, section.SectionName.IndexOf(". ") + 1) : null,
                    NumberInDocument = documentItem.MsgSections.Count + 1,
                    MsgTables = new List<MsgTableItem>()
                };
                // The section is added before its tables are built, which keeps the next section's
                // count-based number correct.
                documentItem.MsgSections.Add(sectionItem);

                // A section without a table list gets no tables instead of failing.
                foreach (var table in section.Tables ?? new List<MsgTable>())
                {
                    var tableItem = new MsgTableItem
                    {
                        Title = table.TableName,
                        NumberInSection = sectionItem.MsgTables.Count + 1,
                        MsgObjects = new List<MsgObjectItem>()
                    };
                    sectionItem.MsgTables.Add(tableItem);

                    foreach (var row in table.Rows)
                    {
                        // NumberInParent counts within this table, 1, 2, 3 …, starting again in
                        // each table.
                        tableItem.MsgObjects.Add(new MsgObjectItem
                        {
                            Position = row.Position,
                            Title = row.Title,
                            NumberInParent = tableItem.MsgObjects.Count + 1,
                            EntityName = row.EntityName,
                            KRS = row.Krs,
                            PESEL = row.Pesel,
                            NIP = row.Nip,
                            REGON = row.Regon,
                            ReferenceNumber = row.ReferenceNumber,
                            CourtName = row.CourtName,
                            CourtDepartmentName = row.CourtDepartmentName,
                            CourtSectionName = row.CourtSectionName,
                            ActSignature = row.ActSignature,
                            KrsRegistryDate = row.KrsRegistryDate,
                            Body = row.Body
                        });
                    }
                }
            }

            if (saveChanges)
                SaveChanges();
        }

        #endregion

        #region Queries

        public DataTable ExecuteQuery(string sql)
        {
            // The cast picks the dictionary overload, since a bare null would be ambiguous.
            return ExecuteQuery(sql, (Dictionary<string, object>)null);
        }

        public DataTable ExecuteQuery(string sql, string parameterName, object parameterValue)
        {
            // The name is given without @, which the main overload adds.
            return ExecuteQuery(sql, new Dictionary<string, object> { { parameterName, parameterValue } });
        }

        /// <summary>
        /// Nazwy parametrów bez przedrostka, w SQL jako @nazwa.
        /// </summary>
        public DataTable ExecuteQuery(string sql, Dictionary<string, object> parameters)
        {
            // Raw SQL runs on EF's own connection. It is opened only when it was closed, and only
            // then closed again in finally, so a connection EF already holds open stays open.
            var connection = Database.Connection;
            var wasClosed = connection.State != ConnectionState.Open;
            if (wasClosed)
                connection.Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    if (parameters != null)
                    {
                        foreach (var parameter in parameters)
                        {
                            var dbParameter = command.CreateParameter();
                            // Keys carry no prefix: the key "id" becomes "@id", matching @id in
                            // the SQL.
                            dbParameter.ParameterName = "@" + parameter.Key;
                            // A null value is sent as DBNull so that it binds as SQL NULL.
                            dbParameter.Value = parameter.Value ?? DBNull.Value;
                            command.Parameters.Add(dbParameter);
                        }
                    }
                    // Kolumny bez typu i bez ograniczeń: SQLite nie trzyma jednego typu w kolumnie,
                    // a złączenia powtarzają klucze.
                    var dataTable = new DataTable();
                    using (var reader = command.ExecuteReader())
                    {
                        for (var i = 0; i < reader.FieldCount; i++)
                            dataTable.Columns.Add(reader.GetName(i), typeof(object));
                        // One buffer serves all rows, because Rows.Add copies the values into a
                        // new row.
                        var values = new object[reader.FieldCount];
                        while (reader.Read())
                        {
                            reader.GetValues(values);
                            dataTable.Rows.Add(values);
                        }
                    }
                    return dataTable;
                }
            }
            finally
            {
                // This also runs when the query throws, so a connection opened here is never left
                // open.
                if (wasClosed)
                    connection.Close();
            }
        }

        #endregion
    }
}
