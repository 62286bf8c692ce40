/*
 * Exports data into an iBase Access database through Entity Framework over a Jet OLE DB
 * connection. Each entity type maps to the physical table named by its DataTableMetadata
 * attribute. The context caches one metadata object per type, which CreateObject uses for new ids
 * before stamping creator and time. Relations are not saved as objects: RegisterRelation only
 * records them, and InsertRegisteredRelations later writes two link-end rows per relation. Writing
 * those rows needs the table ids that RegisterMetadata copies from MetadataManager, so
 * RegisterMetadata must run first. Sequence tables and indexes for the model's types are added or
 * updated by SequenceTablesAndIndexesManager.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using JetEntityFrameworkProvider;
using MivoVo.iBase.Common;
using MivoVo.iBase.Common.Attributes;
using MivoVo.iBase.Common.Models;

namespace MivoVo.iBase.Database
{
    /// <summary>
    /// Kontekst bazy danych iBase (baza Access przez JetConnection). Obiekty dostają identyfikatory
    /// z metadanych swojego typu (kod tabeli + licznik), a powiązania są rejestrowane i zapisywane
    /// na końcu eksportu do tabeli końców powiązań iBase (_LinkEnd).
    /// </summary>
    public class DatabaseContext : DbContext
    {
        /// <summary>
        /// The entity types from ModelInfo, handed to the metadata and sequence managers.
        /// </summary>
        private readonly HashSet<Type> _modelEntities = new HashSet<Type>(ModelInfo.GetEntityTypes());
        /// <summary>
        /// The per-type cache behind GetDataTableMetadata. A type without the attribute is cached
        /// as null.
        /// </summary>
        private readonly Dictionary<Type, DataTableMetadata> _dataTableMetadatas = new Dictionary<Type, DataTableMetadata>();
        /// <summary>
        /// Relations wait here until InsertRegisteredRelations writes and clears them.
        /// </summary>
        private readonly List<RegisteredRelation> _registeredRelations = new List<RegisteredRelation>();

        /// <summary>
        /// Stamped as CreateUser on every object made by CreateObject.
        /// </summary>
        public string UserName { get; }

        public DbSet<KrsChangeDocument> KrsChangeDocuments { get; set; }
        public DbSet<KrsDocument> KrsDocuments { get; set; }
        public DbSet<KrsEventFromDocumentToLegalEntity> KrsEventFromDocumentToLegalEntities { get; set; }
        public DbSet<KrsNumber> KrsNumbers { get; set; }
        public DbSet<KrsParticipation> KrsParticipations { get; set; }
        public DbSet<KrsRelationFromDocumentToChangeDocument> KrsRelationFromDocumentToChangeDocuments { get; set; }
        public DbSet<KrsRelationFromDocumentToKrsNumber> KrsRelationFromDocumentToKrsNumbers { get; set; }
        public DbSet<KrsRelationFromDocumentToLegalEntity> KrsRelationFromDocumentToLegalEntities { get; set; }
        public DbSet<KrsRelationFromDocumentToParticipation> KrsRelationFromDocumentToParticipations { get; set; }
        public DbSet<KrsRelationFromParticipationToCancelationDocument> KrsRelationFromParticipationToCancelationDocuments { get; set; }
        public DbSet<KrsRelationFromParticipationToLegalEntity> KrsRelationFromParticipationToLegalEntities { get; set; }
        public DbSet<KrsRelationFromParticipationToRegistrationDocument> KrsRelationFromParticipationToRegistrationDocuments { get; set; }
        public DbSet<KwChangeDocument> KwChangeDocuments { get; set; }
        public DbSet<KwDocument> KwDocuments { get; set; }
        public DbSet<KwEventFromDocumentToLegalEntity> KwEventFromDocumentToLegalEntities { get; set; }
        public DbSet<KwOwnershipShare> KwOwnershipShares { get; set; }
        public DbSet<KwRelationFromChangeDocumentToNotary> KwRelationFromChangeDocumentToNotaries { get; set; }
        public DbSet<KwRelationFromDocumentToChangeDocument> KwRelationFromDocumentToChangeDocuments { get; set; }
        public DbSet<KwRelationFromDocumentToDocument> KwRelationFromDocumentToDocuments { get; set; }
        public DbSet<KwRelationFromDocumentToLegalEntity> KwRelationFromDocumentToLegalEntities { get; set; }
        public DbSet<KwRelationFromDocumentToNotary> KwRelationFromDocumentToNotaries { get; set; }
        public DbSet<KwRelationFromDocumentToOwnershipShare> KwRelationFromDocumentToOwnershipShares { get; set; }
        public DbSet<KwRelationFromOwnershipShareToCancelationDocument> KwRelationFromOwnershipShareToCancelationDocuments { get; set; }
        public DbSet<KwRelationFromOwnershipShareToLegalEntity> KwRelationFromOwnershipShareToLegalEntities { get; set; }
        public DbSet<KwRelationFromOwnershipShareToRegistrationDocument> KwRelationFromOwnershipShareToRegistrationDocuments { get; set; }
        public DbSet<LegalEntity> LegalEntities { get; set; }
        public DbSet<NipNumber> NipNumbers { get; set; }
        public DbSet<Notary> Notaries { get; set; }
        public DbSet<PeselNumber> PeselNumbers { get; set; }
        public DbSet<RegonNumber> RegonNumbers { get; set; }
        public DbSet<RelationFromLegalEntityToKrsNumber> RelationFromLegalEntityToKrsNumbers { get; set; }
        public DbSet<RelationFromLegalEntityToNipNumber> RelationFromLegalEntityToNipNumbers { get; set; }
        public DbSet<RelationFromLegalEntityToPeselNumber> RelationFromLegalEntityToPeselNumbers { get; set; }
        public DbSet<RelationFromLegalEntityToRegonNumber> RelationFromLegalEntityToRegonNumbers { get; set; }

        /// <summary>
        /// Passing true makes the context dispose the Jet connection with itself.
        /// </summary>
        private DatabaseContext(DbConnection connection, string userName) : base(connection, true)
        {
            UserName = userName;
        }

        public static DatabaseContext GetDatabaseContext(string userName, string location, string password)
        {
            // DbConnectionStringBuilder quotes values that need it, so a path or password
            // containing ";" still forms a valid connection string.
            var builder = new DbConnectionStringBuilder();
            builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            builder["Data Source"] = location;
            builder["Jet OLEDB:Database Password"] = password;

            return new DatabaseContext(new JetConnection(builder.ConnectionString), userName);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // tabele iBase mają nazwy fizyczne z metadanych typu
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Every BaseItem type is mapped to its metadata's physical table name. This calls
            // GetDataTableMetadata while the model is built, so that context's cache is filled
            // early.
            modelBuilder.Types<BaseItem>().Configure(c => c.ToTable(GetDataTableMetadata(c.ClrType).PhysicalTableName));
        }

        /// <summary>
        /// Metadane tabeli typu (EntityMetadata lub LinkMetadata), jedna instancja na typ w tym
        /// kontekście, więc liczniki identyfikatorów są wspólne dla wszystkich obiektów typu.
        /// </summary>
        public DataTableMetadata GetDataTableMetadata(Type type)
        {
            if (!_dataTableMetadatas.TryGetValue(type, out DataTableMetadata dataTableMetadata))
            {
                // Inherited attributes count too, and the first DataTableMetadata found is used.
                dataTableMetadata = type.GetCustomAttributes(typeof(DataTableMetadata), true)
                                        .FirstOrDefault() as DataTableMetadata;
                _dataTableMetadatas.Add(type, dataTableMetadata);
            }
            return dataTableMetadata;
        }

        public T CreateObject<T>()
        {
            // T must derive from BaseItem: for any other type the as-cast gives null and the next
            // line throws.
            T item = Activator.CreateInstance<T>();

            var baseItem = item as BaseItem;
            // Because the metadata object is shared per type, each object of T draws its Id from
            // the same NextId.
            baseItem.Id = GetDataTableMetadata(typeof(T)).NextId;
            baseItem.CreateUser = UserName;
            baseItem.CreateDate = DateTime.Now;

            // The object is only tracked here; it reaches the database on SaveChanges.
            Set(typeof(T)).Add(item);
            return item;
        }

        public void RegisterRelation<TLeft, TRelation, TRight>(string leftId, string relationId, string rightId)
        {
            // The type arguments are kept only as Type values, to look up table ids when the link
            // ends are written.
            _registeredRelations.Add(new RegisteredRelation(typeof(TLeft), leftId, typeof(TRelation), relationId, typeof(TRight), rightId));
        }

        /// <summary>
        /// Zapisuje oba końce każdego zarejestrowanego powiązania. Identyfikatory typów pochodzą
        /// z RegisterMetadata, więc musi ona być wywołana wcześniej.
        /// </summary>
        public void InsertRegisteredRelations()
        {
            // All link ends commit together. If an insert throws, disposing the uncommitted
            // transaction rolls it back, and the list stays uncleared for another attempt.
            using (var transaction = Database.BeginTransaction())
            {
                foreach (RegisteredRelation relation in _registeredRelations)
                {
                    InsertLinkEnd(relation.RelationType, relation.RelationId, relation.LeftType, relation.LeftId, relation.RightType, relation.RightId);
                    // Each relation gives two mirrored rows. For relation R between L and K, the
                    // rows are (R, L, cross K) and (R, K, cross L).
                    InsertLinkEnd(relation.RelationType, relation.RelationId, relation.RightType, relation.RightId, relation.LeftType, relation.LeftId);
                }
                transaction.Commit();
            }
            // Clearing after the commit keeps a second call from inserting the same link ends
            // again.
            _registeredRelations.Clear();
        }

        private void InsertLinkEnd(Type linkType, string linkId, Type entityType, string entityId, Type crossEntityType, string crossEntityId)
        {
            // ExecuteSqlCommand turns {0}…{5} into parameters, so ids are not spliced into the SQL
            // text. Each TableId comes from RegisterMetadata.
            Database.ExecuteSqlCommand("INSERT INTO [_LinkEnd] ([Link_ID], [Link_Type_ID], [Entity_ID], [Entity_Type_ID], [Cross_Entity_ID], [Cross_Entity_Type_ID]) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
                                       linkId, GetDataTableMetadata(linkType).TableId,
                                       entityId, GetDataTableMetadata(entityType).TableId,
                                       crossEntityId, GetDataTableMetadata(crossEntityType).TableId);
        }

        public void AddSequenceTables()
        {
            // The manager works on this context and is disposed right after.
            using (var sequenceTablesManager = new SequenceTablesAndIndexesManager(this))
                sequenceTablesManager.AddSequenceTablesAndIndexes(_modelEntities);
        }

        public void UpdateSequenceTables()
        {
            using (var sequenceTablesManager = new SequenceTablesAndIndexesManager(this))
                sequenceTablesManager.UpdateSequenceTables(_modelEntities);
        }

        /// <summary>
        /// Rejestruje metadane iBase i zapamiętuje nadane identyfikatory tabel typów.
        /// </summary>
        public void RegisterMetadata()
        {
            using (var metadataManager = new MetadataManager(this))
            {
                // The managers' dictionaries are keyed by the type's full name. A type found as
                // neither entity nor link keeps its TableId unchanged.
                metadataManager.RegisterMetadata(_modelEntities);

                foreach (Type type in _modelEntities)
                {
                    if (metadataManager.EntityMetadatas.TryGetValue(type.FullName, out EntityMetadata entityMetadata))
                        GetDataTableMetadata(type).TableId = entityMetadata.TableId;
                    else if (metadataManager.LinkMetadatas.TryGetValue(type.FullName, out LinkMetadata linkMetadata))
                        GetDataTableMetadata(type).TableId = linkMetadata.TableId;
                }
            }
        }

        /// <summary>
        /// A fixed record of one relation: both end objects and the link object, each as type plus
        /// id.
        /// </summary>
        private class RegisteredRelation
        {
            public Type LeftType { get; }
            public string LeftId { get; }
            public Type RelationType { get; }
            public string RelationId { get; }
            public Type RightType { get; }
            public string RightId { get; }

            public RegisteredRelation(Type leftType, string leftId, Type relationType, string relationId, Type rightType, string rightId)
            {
                LeftType = leftType;
                LeftId = leftId;
                RelationType = relationType;
                RelationId = relationId;
                RightType = rightType;
                RightId = rightId;
            }
        }
    }
}
