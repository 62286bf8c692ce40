/*
 * Writes a model's metadata into a Jet database. Inside one transaction it inserts chart attribute
 * rows, then reads each given type's EntityMetadata or LinkMetadata and FieldMetadata attributes
 * by reflection to insert table, field, entity and link-type rows, then a chart scheme built from
 * a template file, and finally a label scheme with its label parts. Every new row id comes from
 * one in-memory counter that is seeded from the _NextID table and written back just before commit.
 * The tableIds map lets link types refer to tables registered earlier, and attribute objects
 * receive their TableId and FieldId so later steps can use them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using JetEntityFrameworkProvider;
using MivoVo.iBase.Common.Attributes;
using MivoVo.Utils;

namespace MivoVo.iBase.Database;

/// <summary>
/// Owns the connection and transaction it opens; Dispose releases both.
/// </summary>
public class MetadataManager:IDisposable
{
    /// <summary>
    /// A separate connection built from the context's connection string, opened in the constructor
    /// and closed only by Dispose.
    /// </summary>
    private JetConnection _connection;
    /// <summary>
    /// Null until BeginTransaction; every command is enlisted in it, including the counter read and
    /// write.
    /// </summary>
    private DbTransaction _transaction;

    /// <summary>
    /// Id counter seeded from _NextID when the transaction starts; each read of Value hands out a
    /// new id, shared by tables, fields, chart attributes, schemes and label parts.
    /// </summary>
    private NextId _nextId;

    /// <summary>
    /// Set by AddLabelsScheme; while it is null, AddLabelDefinition writes nothing.
    /// </summary>
    private int? _schemeId;

    /// <summary>
    /// Both are set by AddChartAttributeNames and read by RegisterFieldItem; while they are null,
    /// fields get ChartAttributeID 0.
    /// </summary>
    private int? _dateChartAttributeId;
    private int? _krsNumberChartAttributeId;

    /// <summary>
    /// Keyed by type FullName; the stored attribute objects get their TableId and FieldsMetadata
    /// filled in during registration.
    /// </summary>
    public Dictionary<string, EntityMetadata> EntityMetadatas { get; }
    public Dictionary<string, LinkMetadata> LinkMetadatas { get; }

    /// <summary>
    /// Maps a table's logical name to its Table_ID; RegisterLinkItem uses it to resolve both sides
    /// of a link, and only the first table with a given logical name is kept.
    /// </summary>
    private Dictionary<string, int> tableIds=new();
    /// <summary>
    /// Written as CreateUser of the chart scheme record.
    /// </summary>
    private string _userName;

    /// <summary>
    /// Opens the connection immediately; nothing is written until RegisterMetadata starts the
    /// transaction.
    /// </summary>
    public MetadataManager(DatabaseContext context)
    {
        EntityMetadatas=new Dictionary<string, EntityMetadata>();
        LinkMetadatas=new Dictionary<string, LinkMetadata>();

        _userName = context.UserName;
        _connection=new JetConnection(context.Database.Connection.ConnectionString);
        _connection.Open();
    }

    /// <summary>
    /// The steps run in a fixed order. Chart attributes come first so field rows can reference
    /// them, and types come next so TableId and FieldId exist for later steps. Link types resolve
    /// their ends through tableIds, so a link is registered only if both side tables were
    /// registered earlier in the set's iteration order.
    /// </summary>
    public void RegisterMetadata(HashSet<Type> modelEntities)
    {
        BeginTransaction();

        // rejestrujemy tekstowy opis niektórych atrybutów (pole ChartAttributeName)
        AddChartAttributeNames();

        // rejestrujemy opis obiektów
        foreach (Type type in modelEntities)
            RegisterModelEntityMetadata(type);

        // dodajemy schemat z wizualizacją
        AddDataStoreWithChartScheme("Schemat wizualizacji repozytorium danych KRS, NKW i MSiG");

        // dodajemy schemat z etykietami
        AddLabelsScheme("Schemat etykiet repozytorium danych KRS, NKW i MSiG");
        // Must follow AddLabelsScheme, which sets the _schemeId every label part row references,
        // and the type loop, which assigns the FieldIds embedded in label tokens.
        RegisterLabelDefinitions();

        // Writes the advanced counter back and commits; if anything above throws, this is not
        // reached and the transaction is only disposed in Dispose.
        CommitTransaction();
    }

    /// <summary>
    /// Entity tables are always processed; link tables with TableId 0 are skipped, because
    /// RegisterLinkItem assigns a TableId only when both link sides are known.
    /// </summary>
    private void RegisterLabelDefinitions()
    {
        foreach (KeyValuePair<string, EntityMetadata> item in EntityMetadatas)
            RegisterLabelDefinition(item.Value);
        foreach (KeyValuePair<string, LinkMetadata> item in LinkMetadatas)
            if (item.Value.TableId != 0)
                RegisterLabelDefinition(item.Value);
    }

    /// <summary>
    /// A table can get up to two label definitions: the standard view one is stored with Screen
    /// True, the diagram view one with Screen False.
    /// </summary>
    private void RegisterLabelDefinition(DataTableMetadata dataTableMetadata)
    {
        if (!string.IsNullOrWhiteSpace(dataTableMetadata.StandardViewLabelDefinition))
        {
            IEnumerable<string> segments = SplitLabelDefinition(dataTableMetadata.StandardViewLabelDefinition,
                                                                dataTableMetadata.FieldsMetadata);
            if (segments != null)
                AddLabelDefinition(dataTableMetadata.TableId, segments, true);
        }
        if (!string.IsNullOrWhiteSpace(dataTableMetadata.DiagramViewLabelDefinition))
        {
            IEnumerable<string> segments = SplitLabelDefinition(dataTableMetadata.DiagramViewLabelDefinition,
                                                                dataTableMetadata.FieldsMetadata);
            if (segments != null)
                AddLabelDefinition(dataTableMetadata.TableId, segments, false);
        }
    }

    /// <summary>
    /// Inserts one _LabelPart row per usable segment, numbered by PartIndex in order. Field
    /// segments look like '%Name%|42' and become Type 0 rows with Field_ID 42; any other text
    /// becomes a Type 1 row holding the text in UserText with Field_ID 0.
    /// </summary>
    private void AddLabelDefinition(int tableId, IEnumerable<string> segments, bool standardView)
    {
        if (!_schemeId.HasValue)
            return;
        int partIndex = 0;

        foreach (string segment in segments)
        {
            if (segment.StartsWith("%"))
            {
                string[] items = segment.Split('|');
                // A segment that starts with '%' but does not split into exactly two parts, such
                // as literal text beginning with a percent sign, is dropped without consuming an
                // id or a PartIndex.
                if (items.Length != 2)
                    continue;

                int partId = _nextId.Value;
                using (DbCommand command = _connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO [_LabelPart] (Part_ID, Scheme_ID, Table_ID, PartIndex, Screen, Type, Field_ID) "+
                                          $"VALUES ({partId},{_schemeId},{tableId},{partIndex++},{(standardView ? "True" : "False")},0,{items[1]})";
                    command.Transaction = _transaction;
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                int partId = _nextId.Value;
                using (DbCommand command = _connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO [_LabelPart] (Part_ID, Scheme_ID, Table_ID, PartIndex, Screen, Type, Field_ID, UserText) "+
                                          $"VALUES ({partId},{_schemeId},{tableId},{partIndex++},{(standardView ? "True" : "False")},1,0,'{EscapeSQL(segment)}')";
                    command.Transaction = _transaction;
                    command.ExecuteNonQuery();
                }
            }
        }
    }

    // generuje listę fragmentów definicji etykiet
    // każdy fragment to albo stała część tekstowa, albo nazwa atrybutu
    private IEnumerable<string> SplitLabelDefinition(string labelDefinition, IEnumerable<FieldMetadata> fieldsMetadata)
    {
        // Starts with the whole definition as one segment and re-splits the list once per field.
        // For example, with fields Nazwa (FieldId 10) and KRS (FieldId 11), 'Firma %Nazwa%
        // (%KRS%)' becomes 'Firma ', '%Nazwa%|10', ' (%KRS%)' after the first pass. After the
        // second pass it becomes 'Firma ', '%Nazwa%|10', ' (', '%KRS%|11', ')'.
        IEnumerable<string> segments = new List<string>() { labelDefinition };
        foreach (FieldMetadata fieldMetadata in fieldsMetadata)
        {
            segments=SplitLabelDefinition(segments, fieldMetadata);
        }
        return segments;
    }

    /// <summary>
    /// Cuts each segment at every occurrence of this field's %LogicalName% token. It keeps the text
    /// before the token, adds the token tagged with '|' and the FieldId, and continues on the rest.
    /// Segments without the token pass through unchanged, and empty pieces are never added, so a
    /// token at the start or end leaves no empty segment.
    /// </summary>
    private IEnumerable<string> SplitLabelDefinition(IEnumerable<string> segments, FieldMetadata fieldMetadata)
    {
        List<string> result = new List<string>();
        foreach (string item in segments)
        {
            string token = "%" + fieldMetadata.LogicalName + "%";
            int len=token.Length;

            string s = item;
            int pos = s.IndexOf(token);
            while (pos > -1)
            {
                if (pos > 0)
                    result.Add(s.Substring(0, pos));
                result.Add(s.Substring(pos, len)+"|"+fieldMetadata.FieldId);
                // Searching resumes after the matched token; '%A%%A%' gives two tagged tokens and
                // no text between them.
                s = s.Substring(pos+len);
                pos = s.IndexOf(token);
            }

            if (s.Length > 0)
                result.Add(s);
        }
        return result;
    }

    /// <summary>
    /// An EntityMetadata attribute takes precedence: a type carrying one is registered as an entity
    /// and never examined for LinkMetadata. Types with neither attribute are ignored. Attribute
    /// objects are cached by the type's FullName, so a repeat lookup reuses the same object.
    /// </summary>
    private void RegisterModelEntityMetadata(Type type)
    {
        // obiekt
        if (!EntityMetadatas.TryGetValue(type.FullName, out EntityMetadata entityMetadata))
        {
            entityMetadata = type.GetCustomAttributes(typeof(EntityMetadata), true)
                                 .FirstOrDefault() as EntityMetadata;
            if (entityMetadata != null)
                EntityMetadatas.Add(type.FullName, entityMetadata);
        }
        if (entityMetadata != null)
        {
            // Only public instance properties carrying FieldMetadata become fields. The set drops
            // duplicates by the attribute's equality, and its enumeration order fixes FieldIndex
            // and the order of label splitting.
            HashSet<FieldMetadata> fieldsMetadata = type.GetProperties(BindingFlags.Instance |
                                                                   BindingFlags.Public)
                                                      .Select(p => p.GetCustomAttributes(typeof(FieldMetadata),
                                                                     true)
                                                                      .FirstOrDefault() as FieldMetadata)
                                                      .Where(fm => fm != null)
                                                      .ToHashSet();
            entityMetadata.FieldsMetadata = fieldsMetadata;

            RegisterEntityItem(entityMetadata, fieldsMetadata);
            return;
        }

        // powiązanie obiektów
        if (!LinkMetadatas.TryGetValue(type.FullName, out LinkMetadata linkMetadata))
        {
            linkMetadata = type.GetCustomAttributes(typeof(LinkMetadata), true)
                               .FirstOrDefault() as LinkMetadata;
            if (linkMetadata != null)
                LinkMetadatas.Add(type.FullName, linkMetadata);
        }
        if (linkMetadata != null)
        {
            HashSet<FieldMetadata> fieldsMetadata = type.GetProperties(BindingFlags.Instance |
                                                                   BindingFlags.Public)
                                                            .Select(p => p.GetCustomAttributes(typeof(FieldMetadata),
                                                                           true)
                                                                            .FirstOrDefault() as FieldMetadata)
                                                            .Where(fm => fm != null)
                                                            .ToHashSet();
            linkMetadata.FieldsMetadata = fieldsMetadata;

            RegisterLinkItem(linkMetadata, fieldsMetadata);
            return;
        }
    }

    /// <summary>
    /// Draws the table id before the field ids, so a table's fields get the ids that follow it;
    /// with the counter at 100 and three fields, the table gets 100 and the fields 101 to 103.
    /// </summary>
    private void RegisterEntityItem(EntityMetadata entityMetadata, HashSet<FieldMetadata> fieldsMetadata)
    {
        int tableId = _nextId.Value;
        entityMetadata.TableId = tableId;

        // Type 0 marks an entity table and 1 a link table (see RegisterLinkItem); both get Fixed
        // false and InExpandList true.
        RegisterDataTableItem(tableId, entityMetadata.TableCode, entityMetadata.LogicalTableName,
                              entityMetadata.PhysicalTableName, 0, false, true);
        int fieldIndex = 0;
        foreach (FieldMetadata fieldMetadata in fieldsMetadata)
            RegisterFieldItem(tableId, fieldMetadata, fieldIndex++);
       
        using (DbCommand command = _connection.CreateCommand())
        {
            command.CommandText = "INSERT INTO [_Entity] (Table_ID, ChartEntity) "+
                                  $"VALUES ({tableId},'{EscapeSQL(entityMetadata.ChartEntity)}')";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Returns without writing anything or assigning a TableId unless both LeftSideName and
    /// RightSideName are logical names of tables already in tableIds.
    /// </summary>
    private void RegisterLinkItem(LinkMetadata linkMetadata, HashSet<FieldMetadata> fieldsMetadata)
    {
        if (!tableIds.ContainsKey(linkMetadata.LeftSideName))
            return;

        if (!tableIds.ContainsKey(linkMetadata.RightSideName))
            return;

        int tableId = _nextId.Value;
        linkMetadata.TableId = tableId;

        RegisterDataTableItem(tableId,linkMetadata.TableCode, linkMetadata.LogicalTableName,
                              linkMetadata.PhysicalTableName, 1, false, true);
        int fieldIndex = 0;
        foreach (FieldMetadata fieldMetadata in fieldsMetadata)
            RegisterFieldItem(tableId, fieldMetadata, fieldIndex++);

        using (DbCommand command = _connection.CreateCommand())
        {
            // LinkType_ID reuses the link's table id; End1Types and End2Types hold the table ids
            // of the left and right sides.
            command.CommandText = "INSERT INTO [_LinkType] (LinkType_ID, Colour, End1Types, End2Types) "+
                                  $"VALUES ({tableId},'{EscapeSQL(linkMetadata.LinkColor.ToString())}',{tableIds[linkMetadata.LeftSideName]},{tableIds[linkMetadata.RightSideName]})";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Inserts the _DataTable row and records logicalName in tableIds; a later table with the same
    /// logical name still gets its row but does not replace the mapping.
    /// </summary>
    private void RegisterDataTableItem(int tableId, string tableCode, string logicalName, string physicalName, int type,
                                       bool fixedValue, bool isExpandListValue)
    {
        using (DbCommand command = _connection.CreateCommand())
        {
            command.CommandText = "INSERT INTO [_DataTable] (Table_ID, TableCode, LogicalName, PhysicalName, Type, Fixed, InExpandList) "+
                                  $"VALUES ({tableId},{ToSQL(tableCode)},{ToSQL(logicalName)},{ToSQL(physicalName)},{type},{ToSQL(fixedValue)},{ToSQL(isExpandListValue)})";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }

        if (!tableIds.ContainsKey(logicalName))
            tableIds.Add(logicalName, tableId);
    }

    /// <summary>
    /// Also stores the new FieldId on the attribute object, which SplitLabelDefinition later embeds
    /// in label tokens.
    /// </summary>
    private void RegisterFieldItem(int tableId, FieldMetadata fieldMetadata, int fieldIndex)
    {
        int fieldId = _nextId.Value;
        fieldMetadata.FieldId = fieldId;

        int chartAttributeId = 0;
        if (!string.IsNullOrWhiteSpace(fieldMetadata.ChartAttributeName))
        {
            // Only the two names created by AddChartAttributeNames are recognised; any other name,
            // or an id that is not set, leaves ChartAttributeID 0.
            switch (fieldMetadata.ChartAttributeName)
            {
                case "Data na diagramie":
                    if (_dateChartAttributeId.HasValue)
                        chartAttributeId = _dateChartAttributeId.Value;
                    break;
                case "Numer KRS":
                    if (_krsNumberChartAttributeId.HasValue)
                        chartAttributeId = _krsNumberChartAttributeId.Value;
                    break;
            }
        }

        using (DbCommand command = _connection.CreateCommand())
        {
            // CodeGroup_ID is fixed at 0, and Discriminator, Characteristic and Fixed are always
            // false; LogicalType is stored as its integer value.
            command.CommandText = "INSERT INTO [_Field] ([Field_ID], [Search], [CodeGroup_ID], [Mandatory], [DefaultValue], [FieldIndex], [Table_ID], [LogicalName], [PhysicalName], [LogicalType], [FieldSize], [Format], [Discriminator], [Characteristic], [Fixed], [ChartAttributeID]) "+
                                  $"VALUES ({fieldId},{ToSQL(fieldMetadata.Search)},0,{ToSQL(fieldMetadata.Mandatory)},{ToSQL(fieldMetadata.DefaultValue)},{fieldIndex},{tableId},{ToSQL(fieldMetadata.LogicalName)},{ToSQL(fieldMetadata.PhysicalName)},{(int)fieldMetadata.LogicalType},{fieldMetadata.FieldSize},{ToSQL(fieldMetadata.Format)},{ToSQL(false)},{ToSQL(false)},{ToSQL(false)},{chartAttributeId})";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Jet stores boolean true as -1, so true becomes -1 and false becomes 0.
    /// </summary>
    private static string ToSQL(bool value)
    {
        return value?"-1":"0";
    }
    /// <summary>
    /// Null becomes the bare NULL keyword; any other string is quoted with its apostrophes doubled,
    /// so it's becomes 'it''s'.
    /// </summary>
    private static string ToSQL(string value)
    {
        if (value==null)
            return "NULL";
        return "'"+EscapeSQL(value)+"'";
    }

    /// <summary>
    /// Doubles apostrophes without adding quotes. Null stays null, which an interpolated string
    /// turns into empty text, so '{EscapeSQL(null)}' yields ''.
    /// </summary>
    private static string EscapeSQL(string value)
    {
        return value?.Replace("'", "''");
    }

    // generujemy nazwy atrybutów do przechowania w tabeli _ChartAttribute
    // na razie używane są 2 atrybuty
    private void AddChartAttributeNames()
    {
        // data zdarzenia na diagramie
        _dateChartAttributeId=_nextId.Value;
        using (DbCommand command = _connection.CreateCommand())
        {
            // The date attribute uses AttributeType 3 with ShowDate; the KRS number below uses
            // AttributeType 1 with ShowValue.
            command.CommandText = "INSERT INTO [_ChartAttribute] ([ChartAttributeID], [AttributeType],[Name],[ShowDate],[Visible],[IsUser],[UserCanAdd],[UserCanRemove],[MergeBehaviour],[PasteBehaviour],[Icon],[Prefix],[Suffix]) "+
                $"VALUES ({_dateChartAttributeId},3,'{@"Data na diagramie"}',True,True,True,True,True,8,1,'','','')";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }

        // numer KRS na diagramie
        _krsNumberChartAttributeId=_nextId.Value;
        using (DbCommand command = _connection.CreateCommand())
        {
            command.CommandText = "INSERT INTO [_ChartAttribute] ([ChartAttributeID], [AttributeType],[Name],[ShowValue],[Visible],[IsUser],[UserCanAdd],[UserCanRemove],[MergeBehaviour],[PasteBehaviour],[Icon],[Prefix],[Suffix]) "+
                $"VALUES ({_krsNumberChartAttributeId},1,'{"Numer KRS"}',True,True,True,True,True,11,1,'','','')";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }
    }

    // dodajemy schemat wizualizacji danych
    // jeżeli istnieją na diagramie atrybuty 'Data na diagramie', schemat wizualizacji dla tych obiektów będzie dodany
    private void AddDataStoreWithChartScheme(string schemeName)
    {
        // Gathers entity tables first and then link tables that have at least one field whose
        // ChartAttributeName is 'Data na diagramie'. If there are none, or the template file is
        // missing, no _DataStore row is written.
        List<DataTableMetadata> dataTableMetadatas = new();
        dataTableMetadatas.AddRange(EntityMetadatas.Values.Where(entityMetadata =>
            entityMetadata.FieldsMetadata.Any(fieldMetadata =>
                "Data na diagramie".Equals(fieldMetadata.ChartAttributeName))));
        dataTableMetadatas.AddRange(LinkMetadatas.Values.Where(linkMetadata =>
            linkMetadata.FieldsMetadata.Any(fieldMetadata =>
                "Data na diagramie".Equals(fieldMetadata.ChartAttributeName))));
        if (dataTableMetadatas.Count==0)
            return;

        // The template is read from the txt subdirectory of the application location and filled
        // once per configuration entry.
        string templatePath= ApplicationLocationProvider.GetSubDirectoryPath("txt","ChartSchemeConfig.txt");
        if (!File.Exists(templatePath))
            return;
        string template=File.ReadAllText(templatePath);

        StringBuilder configuration=new();
        // Entry 1 is the default configuration; per-table entries start at 2.
        configuration.Append(FulfillTemplate(template,
                                             "1",
                                             "{Default}",
                                             "0",
                                             "",
                                             "2",
                                             "12:0:0",
                                             "2",
                                             "1"));

        int count = 2;
        // Each entry uses the table's physical name and the physical name of its first date field,
        // and is separated from the previous entry by a line break; two matching tables produce
        // entries 1, 2 and 3.
        foreach (DataTableMetadata dataTableMetadata in dataTableMetadatas)
        {
            FieldMetadata dateFieldMetadata = dataTableMetadata.FieldsMetadata.FirstOrDefault(f =>
                "Data na diagramie".Equals(f.ChartAttributeName));
            if (dateFieldMetadata == null)
                continue;

            configuration.AppendLine();
            configuration.Append(FulfillTemplate(template,
                                                 (count++).ToString(),
                                                 dataTableMetadata.PhysicalTableName,
                                                 "1",
                                                 dateFieldMetadata.PhysicalName,
                                                 "0",
                                                 "",
                                                 "0",
                                                 ""));
        }

        // zapisujemy utworzony schemat
        int schemaRecordId = _nextId.Value;
        using (DbCommand command = _connection.CreateCommand())
        {
            // The whole configuration text is stored escaped in the Data column; Now() lets Jet
            // fill in the creation date.
            command.CommandText = "INSERT INTO [_DataStore] ([Record_ID], [RecordType],[Name],[Data],[Category],[CreateDate],[CreateUser],[GIDs]) "+
                                  $"VALUES ({schemaRecordId},40,'{EscapeSQL(schemeName)}','{EscapeSQL(configuration.ToString())}','Ogólne',Now(),'{EscapeSQL(_userName)}','O')";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Replaces each of the eight placeholders in a fixed order. A placeholder absent from the
    /// template is ignored, and a value containing a later placeholder's text gets replaced too.
    /// </summary>
    private static string FulfillTemplate(string template,
                                          string configNumber,
                                          string configName,
                                          string dateValueType,
                                          string dateValue,
                                          string timeValueType,
                                          string timeValue,
                                          string dataRecordsValueType,
                                          string dataRecordsValue)
    {
        return template.Replace("{ConfigNumber}", configNumber)
                       .Replace("{ConfigName}", configName)
                       .Replace("{DateValueType}", dateValueType)
                       .Replace("{DateValue}", dateValue)
                       .Replace("{TimeValueType}", timeValueType)
                       .Replace("{TimeValue}", timeValue)
                       .Replace("{DataRecordsValueType}", dataRecordsValueType)
                       .Replace("{DataRecordsValue}", dataRecordsValue)
            ;
    }

    // dodajemy schemat etykiet dla wszystkich obiektów
    // schemat na razie jest jeden
    private void AddLabelsScheme(string schemeName)
    {
        // Creates the single label scheme, marked DefaultScheme, whose id every _LabelPart row
        // uses.
        _schemeId=_nextId.Value;
        using (DbCommand command = _connection.CreateCommand())
        {
            command.CommandText = "INSERT INTO [_LabelScheme] ([Scheme_ID], [Name],[DefaultScheme]) "+
                                  $"VALUES ({_schemeId},'{EscapeSQL(schemeName)}',True)";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Reads the stored counter through the transaction, so the value and its later update belong
    /// to the same unit of work.
    /// </summary>
    private int GetNextIdValue()
    {
        using (DbCommand command=_connection.CreateCommand())
        {
            command.CommandText = "SELECT FIRST([NextID]) FROM [_NextID]";
            command.Transaction = _transaction;
            return Convert.ToInt32(command.ExecuteScalar());
        }
    }

    /// <summary>
    /// Reading Value returns the first unused id: starting from 100 with 40 ids handed out, the
    /// counter is at 140, so 140 is written.
    /// </summary>
    private void SetNextIdValue()
    {
        using (DbCommand command=_connection.CreateCommand())
        {
            command.CommandText = $"UPDATE [_NextID] SET [NextID]={_nextId.Value}";
            command.Transaction = _transaction;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Opens the transaction at most once and seeds the counter inside it.
    /// </summary>
    private void BeginTransaction()
    {
        if (_transaction!=null)
            return;

        _transaction=_connection.BeginTransaction();
        _nextId=new NextId(GetNextIdValue());
    }

    /// <summary>
    /// The counter is written before Commit so the new rows and the advanced counter are committed
    /// together. _transaction stays set, so Dispose later disposes the committed transaction.
    /// </summary>
    private void CommitTransaction()
    {
        if (_transaction==null)
            return;

        SetNextIdValue();

        _transaction.Commit();
    }

    /// <summary>
    /// Clears both fields after disposing them, so a second call does nothing.
    /// </summary>
    public void Dispose()
    {
        if (_transaction!=null)
        {
            _transaction.Dispose();
            _transaction=null;
        }

        if (_connection!=null)
        {
            if (_connection.State==ConnectionState.Open)
                _connection.Close();
            _connection.Dispose();
            _connection=null;
        }
    }

    /// <summary>
    /// A post-increment counter: each read of Value returns the current id and advances it. Seeded
    /// with 100, it yields 100, 101, 102, so any extra read, even for logging, consumes an id.
    /// </summary>
    private class NextId
    {
        int _value;
        public NextId(int value)
        {
            _value=value;
        }
        public int Value => _value++;
    }
}
