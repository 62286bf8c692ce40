// Stand-in for IBM i2 iBase's application manager (logon to a security file and creation of an
// iBase database), a host program these machines lack.
// The security file (*.ids) is a text file with one "user=password" line per user.
// CreateDatabase(name) creates "<name>.mdb" beside the security file: a SQLite file (read through
// the JetConnection stand-in) holding the iBase system tables, with _NextID starting at 1 and
// _LinkEnd holding both ends of every link record. The database has no password.
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace MivoVo.iBase.Database
{
    public class ApplicationManager : IDisposable
    {
        private const string SystemTables =
            "CREATE TABLE [_NextID] ([NextID] INTEGER);" +
            "INSERT INTO [_NextID] ([NextID]) VALUES (1);" +
            "CREATE TABLE [_DataTable] ([Table_ID] INTEGER PRIMARY KEY, [TableCode] TEXT, [LogicalName] TEXT, [PhysicalName] TEXT, [Type] INTEGER, [Fixed] BOOLEAN, [InExpandList] BOOLEAN);" +
            "CREATE TABLE [_Field] ([Field_ID] INTEGER PRIMARY KEY, [Search] BOOLEAN, [CodeGroup_ID] INTEGER, [Mandatory] BOOLEAN, [DefaultValue] TEXT, [FieldIndex] INTEGER, [Table_ID] INTEGER, [LogicalName] TEXT, [PhysicalName] TEXT, [LogicalType] INTEGER, [FieldSize] INTEGER, [Format] TEXT, [Discriminator] BOOLEAN, [Characteristic] BOOLEAN, [Fixed] BOOLEAN, [ChartAttributeID] INTEGER);" +
            "CREATE TABLE [_Entity] ([Table_ID] INTEGER PRIMARY KEY, [ChartEntity] TEXT);" +
            "CREATE TABLE [_LinkType] ([LinkType_ID] INTEGER PRIMARY KEY, [Colour] TEXT, [End1Types] INTEGER, [End2Types] INTEGER);" +
            "CREATE TABLE [_ChartAttribute] ([ChartAttributeID] INTEGER PRIMARY KEY, [AttributeType] INTEGER, [Name] TEXT, [ShowDate] BOOLEAN, [ShowValue] BOOLEAN, [Visible] BOOLEAN, [IsUser] BOOLEAN, [UserCanAdd] BOOLEAN, [UserCanRemove] BOOLEAN, [MergeBehaviour] INTEGER, [PasteBehaviour] INTEGER, [Icon] TEXT, [Prefix] TEXT, [Suffix] TEXT);" +
            "CREATE TABLE [_DataStore] ([Record_ID] INTEGER PRIMARY KEY, [RecordType] INTEGER, [Name] TEXT, [Data] TEXT, [Category] TEXT, [CreateDate] DATETIME, [CreateUser] TEXT, [GIDs] TEXT);" +
            "CREATE TABLE [_LabelScheme] ([Scheme_ID] INTEGER PRIMARY KEY, [Name] TEXT, [DefaultScheme] BOOLEAN);" +
            "CREATE TABLE [_LabelPart] ([Part_ID] INTEGER PRIMARY KEY, [Scheme_ID] INTEGER, [Table_ID] INTEGER, [PartIndex] INTEGER, [Screen] BOOLEAN, [Type] INTEGER, [Field_ID] INTEGER, [UserText] TEXT);" +
            "CREATE TABLE [_LinkEnd] ([Link_ID] TEXT, [Link_Type_ID] INTEGER, [Entity_ID] TEXT, [Entity_Type_ID] INTEGER, [Cross_Entity_ID] TEXT, [Cross_Entity_Type_ID] INTEGER);";

        private string _databaseLocation;

        public FileInfo SecurityFile { get; set; }

        public bool IsLoggedOn { get; private set; }

        public bool Logon(string userName, string password)
        {
            IsLoggedOn = File.ReadAllLines(SecurityFile.FullName)
                             .Contains(userName + "=" + password);
            return IsLoggedOn;
        }

        public void CreateDatabase(string databaseName)
        {
            _databaseLocation = Path.Combine(SecurityFile.DirectoryName, databaseName + ".mdb");
            using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = _databaseLocation, FailIfMissing = false }.ConnectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = SystemTables;
                command.ExecuteNonQuery();
            }
        }

        public string GetDatabasePassword() => "";

        public string GetDatabaseLocation() => _databaseLocation;

        public void Dispose()
        {
            IsLoggedOn = false;
        }
    }
}
