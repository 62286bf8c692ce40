/*
 * Copies data from the source database into the destination database. The run first creates legal
 * entities and notaries from SQL query files. It then exports KRS documents and KW documents with
 * their change documents, participations and ownership shares, and finally the links between KW
 * documents. Execute fixes the order because each step looks up Ids that earlier steps stored in
 * shared dictionaries, keyed by legal-entity keys, notary names, change-document keys and KW
 * numbers. Objects come from CreateObject on the destination context and are linked with
 * RegisterRelation(source Id, relation-object Id, target Id). Changes are saved after every
 * document, and validation errors are logged before being rethrown.
 */
using MivoVo.Database;
using MivoVo.iBase.Common.Models;
using MivoVo.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Krs;
using MivoVo.Common.Reports.Nkw;
using MivoVo.Common.Reports.Nkw.Info;
using MivoVo.iBase.Database;
using System.Data.Entity;
using System.Data.Entity.Validation;
using MivoVo.Common.Interfaces;
using MivoVo.Common.Reports.Krs.Info;
using MivoVo.Common.Models;

namespace MivoVo.Application.Controllers
{
    /// <summary>
    /// All lookup state lives in instance dictionaries that Execute fills and never clears. Calling
    /// Execute twice on one instance re-adds keys already present when the source returns the same
    /// rows, and Dictionary.Add then throws ArgumentException.
    /// </summary>
    public class ExportToiBaseController
    {
        private iBase.Database.DatabaseContext _destinationDatabaseContext;
        private Database.DatabaseContext _sourceDatabaseContext;
        /// <summary>
        /// Receives the progress text; every export loop reports a running counter through it.
        /// </summary>
        private IInfo _info;
        /// <summary>
        /// Maps the source DocumentItem.Id of each exported KRS document to the Id of the
        /// KrsDocument created for it.
        /// </summary>
        private Dictionary<int, string> _krsDocumentsDict = new Dictionary<int, string>();
        /// <summary>
        /// Maps the source DocumentItem.Id of each exported KW document to its destination Id;
        /// AddKwRelations uses it to resolve the source id in result column 0.
        /// </summary>
        private Dictionary<int, string> _kwDocumentsDict = new Dictionary<int, string>();
        /// <summary>
        /// Key is the destination document Id, an underscore and the change-document Index, so Id
        /// "abc" with index 3 gives "abc_3". The value is the KrsChangeDocument or KwChangeDocument
        /// Id. Including the document Id keeps equal indexes of different documents apart.
        /// </summary>
        private Dictionary<string, string> _changeDocumentsDict = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same keys as _changeDocumentsDict but holds only change documents whose Date
        /// parsed as yyyy-MM-dd. An index without an entry simply contributes no date to
        /// participations or shares.
        /// </summary>
        private Dictionary<string, DateTime> _changeDocumentDatesDict = new Dictionary<string, DateTime>();
        /// <summary>
        /// Key is name, KRS, REGON, NIP and PESEL joined with "|", and a null part becomes an empty
        /// string: a row with only name "X" gives "X||||". Every lookup in the KRS and KW steps has
        /// to rebuild exactly this form.
        /// </summary>
        private Dictionary<string, string> _legalEntitiesDict = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by the lowercased notary name, so AddKwChangeDocuments can match an Author written
        /// in any letter case.
        /// </summary>
        private Dictionary<string, string> _notariesDict = new Dictionary<string, string>();
        /// <summary>
        /// Key is the reference-number type name, an underscore and the value, for example
        /// "RegonNumber_123". This yields one destination object per type and value, shared by
        /// every legal entity and KRS document that carries it.
        /// </summary>
        private Dictionary<string, string> _referenceNumbersDict = new Dictionary<string, string>();
        /// <summary>
        /// Maps a KW document number to its destination Id. AddKwRelations also adds placeholder
        /// documents here, so a number repeated in later rows reuses one object.
        /// </summary>
        private Dictionary<string, string> _kwDocumentNumberToIdDict = new Dictionary<string, string>();
        /// <summary>
        /// Holds pairs of destination KW document Id and notary Id that already have a direct
        /// relation; HashSet.Add returning false suppresses repeats.
        /// </summary>
        private HashSet<string> _documentToNotary = new HashSet<string>();
        /// <summary>
        /// Same guard for document–legal entity pairs, shared by KRS and KW documents because both
        /// key on the destination document Id.
        /// </summary>
        private HashSet<string> _documentToLegalEntity = new HashSet<string>();

        /// <summary>
        /// Logger named after the declaring type; it is used only to record entity validation
        /// errors before they are rethrown.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only stores both contexts and the progress sink; no work starts until Execute.
        /// </summary>
        public ExportToiBaseController(iBase.Database.DatabaseContext destinationDatabaseContext, Database.DatabaseContext sourceDatabaseContext, IInfo info)
        {
            _destinationDatabaseContext = destinationDatabaseContext;
            _sourceDatabaseContext = sourceDatabaseContext;
            _info = info;
        }

        /// <summary>
        /// The order is required. Legal entities and notaries must exist before documents look them
        /// up by key, and the eager load must precede document traversal. AddKwRelations needs the
        /// KW Ids filled by AddKwDocuments.
        /// </summary>
        public void Execute()
        {
            // Runs before the KRS export, so the KrsNumber objects made for entities' KRS values
            // already exist when KRS documents look up their own numbers.
            AddLegalEntities();
            AddNotaries();

            // Fills the source context with every document and its KRS and NKW trees before the
            // KRS and KW loops walk them.
            SourceDatabaseEagerLoad();

            AddKrsDocuments();

            AddKwDocuments();
            AddKwRelations();

            // Called once, after every RegisterRelation call of the run has been made.
            _destinationDatabaseContext.InsertRegisteredRelations();
        }

        /// <summary>
        /// The Include paths are built from nameof, so they follow property renames. Each path
        /// pulls the chain section, table, object, attribute and attribute value that
        /// AddKrsDocument and the report helpers walk. Load runs the query only to fill the context
        /// and keeps no list.
        /// </summary>
        private void SourceDatabaseEagerLoad()
        {
            _info.ShowInfo("Inicjowanie źródłowych struktur danych dokumentów KRS i NKW");

            _sourceDatabaseContext.Documents
            .Include(nameof(DocumentItem.KrsDocuments))
            .Include($"{nameof(DocumentItem.KrsSections)}.{nameof(KrsSectionItem.KrsTables)}.{nameof(KrsTableItem.KrsObjects)}.{nameof(KrsObjectItem.KrsAttributes)}.{nameof(KrsAttributeItem.KrsAttributeValues)}")
            .Include(nameof(DocumentItem.NkwDocuments))
            .Include($"{nameof(DocumentItem.NkwSections)}.{nameof(NkwSectionItem.NkwTables)}.{nameof(NkwTableItem.NkwObjects)}.{nameof(NkwObjectItem.NkwAttributes)}.{nameof(NkwAttributeItem.NkwAttributeValues)}")
            .Load();
        }

        private void AddLegalEntities()
        {
            // The SQL text comes from Podmioty.txt under txt/Export. The query must return the
            // column names read below, or the DataRow indexer throws ArgumentException.
            var sqlFilePath = ApplicationLocationProvider.GetSubDirectoryPath("txt", "Export", "Podmioty.txt");
            var sql = File.ReadAllText(sqlFilePath);

            var entitiesFromSource = _sourceDatabaseContext.ExecuteQuery(sql);

            var count = entitiesFromSource.Rows.Count;
            var idx = 1;

            foreach (DataRow row in entitiesFromSource.Rows)
            {
                _info.ShowInfo($"Eksport podmiotów {idx++}/{count}");

                // The as string cast turns DBNull into null, which the key concatenation then
                // treats as an empty string.
                string entityName = row["Nazwa podmiotu"] as string;

                string krs = row["KRS"] as string;
                string regon = row["REGON"] as string;
                string nip = row["NIP"] as string;
                string pesel = row["PESEL"] as string;

                // Example: name "Alfa", KRS "0000123" and the rest null give "Alfa|0000123|||".
                // Two rows producing the same key make Dictionary.Add throw and stop the export.
                var legalEntityKey = entityName + "|" + krs + "|" + regon + "|" + nip + "|" + pesel;

                var destinationLegalEntity = _destinationDatabaseContext.CreateObject<LegalEntity>();
                destinationLegalEntity.EntityName = entityName;
                destinationLegalEntity.KRS = krs;
                destinationLegalEntity.REGON = regon;
                destinationLegalEntity.NIP = nip;
                destinationLegalEntity.PESEL = pesel;

                _legalEntitiesDict.Add(legalEntityKey, destinationLegalEntity.Id);

                // Each call returns early for a blank value. Otherwise it reuses or creates the
                // number object for that type and value and adds one relation from this entity to
                // it.
                AddReferenceNumber<KrsNumber, RelationFromLegalEntityToKrsNumber>(destinationLegalEntity.Id, krs);
                AddReferenceNumber<RegonNumber, RelationFromLegalEntityToRegonNumber>(destinationLegalEntity.Id, regon);
                AddReferenceNumber<NipNumber, RelationFromLegalEntityToNipNumber>(destinationLegalEntity.Id, nip);
                AddReferenceNumber<PeselNumber, RelationFromLegalEntityToPeselNumber>(destinationLegalEntity.Id, pesel);
            }
        }

        private void AddNotaries()
        {
            // The SQL text comes from Notariusze.txt under txt/Export, and its result must have an
            // Author column.
            var sqlFilePath = ApplicationLocationProvider.GetSubDirectoryPath("txt", "Export", "Notariusze.txt");
            var sql = File.ReadAllText(sqlFilePath);

            var authorsFromSource = _sourceDatabaseContext.ExecuteQuery(sql);

            var count = authorsFromSource.Rows.Count;
            var idx = 1;

            foreach (DataRow row in authorsFromSource.Rows)
            {
                string author = row["Author"] as string;

                _info.ShowInfo($"Eksport notariuszy {idx++}/{count}");

                // Blank authors still advance the progress counter but produce no Notary.
                if (string.IsNullOrWhiteSpace(author))
                    continue;

                var destinationNotary = _destinationDatabaseContext.CreateObject<Notary>();
                destinationNotary.Name = author;

                // Lowercasing uses the current culture. Two authors differing only in letter case
                // collide here, and Add throws.
                _notariesDict.Add(author.ToLower(), destinationNotary.Id);
            }
        }

        private void AddKrsDocuments()
        {
            // Matches DocumentType "KRS" in any letter case; documents with a null type are
            // excluded by the first condition.
            var sourceDocuments = _sourceDatabaseContext.Documents.Where(d => d.DocumentType != null && d.DocumentType.Equals("KRS", StringComparison.InvariantCultureIgnoreCase));

            // Count() and the foreach each run the query; the count only feeds the progress text.
            var count = sourceDocuments.Count();
            var idx = 1;

            foreach (var sourceDocument in sourceDocuments)
            {
                _info.ShowInfo($"Eksport dokumentu KRS {sourceDocument.DocumentNumber} ({idx++}/{count})");

                AddKrsDocument(sourceDocument);

                // Saving after each document means a failure stops the loop at that document, with
                // the earlier SaveChanges calls already completed.
                try
                {
                    _destinationDatabaseContext.SaveChanges();
                }
                catch (DbEntityValidationException ex)
                {
                    // Logs each failing entity's full type name with one line per validation
                    // message, and the bare throw then rethrows the original exception. Any other
                    // exception type from SaveChanges passes through unlogged.
                    if (ex.EntityValidationErrors != null && ex.EntityValidationErrors.Count() > 0)
                    {
                        foreach (var entityValidationError in ex.EntityValidationErrors)
                        {
                            var type = "";
                            var errors = new StringBuilder();

                            if (entityValidationError.Entry != null && entityValidationError.Entry.Entity != null)
                                type = entityValidationError.Entry.Entity.GetType().FullName;

                            if (entityValidationError.ValidationErrors != null && entityValidationError.ValidationErrors.Count() > 0)
                            {
                                foreach (var validationError in entityValidationError.ValidationErrors)
                                    errors.AppendLine(validationError.ErrorMessage);
                            }

                            log.Error($"Błąd z zapisem obiektu typu: {type}\r\n{errors}");
                        }
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// DocumentDate.Value throws InvalidOperationException when the source date is null. The
        /// destination number gets a "KRS" prefix: source "0000123" becomes "KRS0000123", while the
        /// KrsNumber object keeps the bare "0000123".
        /// </summary>
        private void AddKrsDocument(DocumentItem document)
        {
            var destinationDocument = _destinationDatabaseContext.CreateObject<KrsDocument>();
            destinationDocument.SourceId = document.Id;

            destinationDocument.DocumentNumber = "KRS" + document.DocumentNumber;
            destinationDocument.DocumentDate = document.DocumentDate.Value;
            destinationDocument.FileName = document.FileName;
            destinationDocument.FilePath = document.FilePath;

            // Takes the entity name from the first object of table TABLE_1_1 in section
            // SECTION_D1, and copies it only when it is not blank.
            var krsObjects = document.KrsSections
                .FirstOrDefault(section => section.KrsSectionType.Equals(KrsSectionTypeItem.SECTION_D1))
                .KrsTables
                .FirstOrDefault(table => table.KrsTableType.Equals(KrsTableTypeItem.TABLE_1_1))
                .KrsObjects;

            var krsObjectItem = krsObjects.FirstOrDefault();

            if (krsObjectItem != null && !String.IsNullOrWhiteSpace(krsObjectItem.EntityName))
                destinationDocument.EntityName = krsObjectItem.EntityName;

            // Order below matters: change documents must be added first, because participations
            // read their Ids and dates from the change-document dictionaries.
            _krsDocumentsDict.Add(document.Id, destinationDocument.Id);

            AddKrsChangeDocuments(document, destinationDocument.Id);
            AddKrsRelationToKrsReferenceNumber(document, destinationDocument.Id);
            AddKrsLegalEntities(document, destinationDocument.Id);
        }

        /// <summary>
        /// For each source change document, creates a KrsChangeDocument and a relation object
        /// carrying the same SourceId, Index and Date, then registers document → relation → change
        /// document.
        /// </summary>
        private void AddKrsChangeDocuments(DocumentItem document, string krsDocumentId)
        {
            foreach (var changeDocument in document.KrsDocuments)
            {
                var destinationChangeDocument = _destinationDatabaseContext.CreateObject<KrsChangeDocument>();
                destinationChangeDocument.SourceId = changeDocument.Id;

                destinationChangeDocument.Index = changeDocument.Index;
                destinationChangeDocument.Title = changeDocument.Title;
                destinationChangeDocument.Author = changeDocument.Author;
                destinationChangeDocument.Sinature = changeDocument.Signature;

                // A second change document with the same Index in one document makes
                // Dictionary.Add throw.
                var changeDocumentKey = krsDocumentId + "_" + changeDocument.Index;

                _changeDocumentsDict.Add(changeDocumentKey, destinationChangeDocument.Id);

                var destinationRelation = _destinationDatabaseContext.CreateObject<KrsRelationFromDocumentToChangeDocument>();
                destinationRelation.SourceId = changeDocument.Id;
                destinationRelation.Index = changeDocument.Index;

                DateTime date;
                // The date must be exactly yyyy-MM-dd; a null provider means the current culture,
                // and a null string simply fails. On failure neither object gets a Date and no
                // date is stored, so this index is ignored when participation dates are computed.
                if (DateTime.TryParseExact(changeDocument.Date, "yyyy-MM-dd", null, DateTimeStyles.None, out date))
                {
                    _changeDocumentDatesDict.Add(changeDocumentKey, date);

                    destinationChangeDocument.Date = date;
                    destinationRelation.Date = date;
                }

                _destinationDatabaseContext.RegisterRelation<KrsDocument, KrsRelationFromDocumentToChangeDocument, KrsChangeDocument>
                    (krsDocumentId, destinationRelation.Id, destinationChangeDocument.Id);
            }
        }

        /// <summary>
        /// The key built from nameof(KrsNumber) matches the typeof(...).Name key used by
        /// AddReferenceNumber. A legal entity's KRS value and a KRS document's number therefore
        /// share one KrsNumber, created only if neither step made it yet. A new relation object is
        /// created on every call.
        /// </summary>
        private void AddKrsRelationToKrsReferenceNumber(DocumentItem document, string krsDocumentId)
        {
            var referenceNumberKey = nameof(KrsNumber) + "_" + document.DocumentNumber;

            string krsNumberId;
            if (!_referenceNumbersDict.TryGetValue(referenceNumberKey, out krsNumberId))
            {
                var destinationKrsNumber = _destinationDatabaseContext.CreateObject<KrsNumber>();
                destinationKrsNumber.Number = document.DocumentNumber;
                krsNumberId = destinationKrsNumber.Id;

                _referenceNumbersDict.Add(referenceNumberKey, krsNumberId);
            }

            //relacja pomiędzy dokuemntem KRS a wyekstrahowanym numerem KRS - bezpośrdnio z numeru dokumentu
            var destinationRelation = _destinationDatabaseContext.CreateObject<KrsRelationFromDocumentToKrsNumber>();
            _destinationDatabaseContext.RegisterRelation<KrsDocument, KrsRelationFromDocumentToKrsNumber, KrsNumber>
                (krsDocumentId, destinationRelation.Id, krsNumberId);
        }

        /// <summary>
        /// Runs the authorised-bodies, proxies, stockholders and supervisory-authorities extractors
        /// over one helper. Each result goes to the overload below, and the helper is disposed
        /// after all four.
        /// </summary>
        private void AddKrsLegalEntities(DocumentItem document, string krsDocumentId)
        {
            using (var documentItemHelper = new DocumentItemHelper(document))
            {
                var authorizedBodiesItems = KrsAuthorizedBodiesReport.GetKrsLegalEntityItems(documentItemHelper);
                AddKrsLegalEntities(authorizedBodiesItems, krsDocumentId);

                var proxiesItems = KrsProxiesReport.GetKrsLegalEntityItems(documentItemHelper);
                AddKrsLegalEntities(proxiesItems, krsDocumentId);

                var stockholderItems = KrsStareholdersReport.GetKrsLegalEntityItems(documentItemHelper);
                AddKrsLegalEntities(stockholderItems, krsDocumentId);

                var superviseryItems = KrsSupervisoryAuthoritiesReport.GetKrsLegalEntityItems(documentItemHelper);
                AddKrsLegalEntities(superviseryItems, krsDocumentId);
            }
        }

        /// <summary>
        /// For each extracted item, this creates a participation linked from the KRS document. It
        /// adds registration and cancellation events toward the legal entity, and links the
        /// participation to its change documents and to the entity. It also adds at most one direct
        /// document–entity relation per pair.
        /// </summary>
        private void AddKrsLegalEntities(IEnumerable<KrsLegalEntityItemInfo> legalEntityItems, string krsDocumentId)
        {
            // Count() enumerates the items once more; null or empty input adds nothing.
            if (legalEntityItems == null || legalEntityItems.Count() == 0)
                return;

            foreach (var legalEntityItem in legalEntityItems)
            {
                string entityName = legalEntityItem.Entity.EntityName;
                string krs = legalEntityItem.Entity.KRS;
                string regon = legalEntityItem.Entity.REGON;
                string pesel = legalEntityItem.Entity.PESEL;

                // The NIP slot is left empty, so this finds only an entity that AddLegalEntities
                // stored with a null or empty NIP. Example: name "Beta", REGON "123", KRS and
                // PESEL null give "Beta||123||".
                var legalEntitiesKey = entityName + "|" + krs + "|" + regon + "||" + pesel;

                string legalEntityId;
                // A key with no matching legal entity stops the whole export with an exception.
                if (!_legalEntitiesDict.TryGetValue(legalEntitiesKey, out legalEntityId))
                    throw new Exception("!!!!");

                //uczestnictwo

                var destinationParticipation = _destinationDatabaseContext.CreateObject<KrsParticipation>();
                // One participation and one relation object are made per extracted item, even when
                // several items name the same entity.
                var destinationRelationFromDocumentToParticipation = _destinationDatabaseContext.CreateObject<KrsRelationFromDocumentToParticipation>();

                destinationParticipation.EntityName = legalEntityItem.Entity.EntityName;

                if (!String.IsNullOrWhiteSpace(legalEntityItem.BodyName))
                    destinationParticipation.BodyName = legalEntityItem.BodyName;

                if (!String.IsNullOrWhiteSpace(legalEntityItem.FunctionInBody))
                    destinationParticipation.FunctionInBody = legalEntityItem.FunctionInBody;

                if (!String.IsNullOrWhiteSpace(legalEntityItem.ParticipationValue))
                    destinationParticipation.ShareValue = legalEntityItem.ParticipationValue;

                // Joins the non-empty parts: body "A" with function "B" gives "A - B", only "B"
                // gives "B", and both empty give an empty string. The filter uses IsNullOrEmpty,
                // so whitespace-only parts are kept here, unlike in the field assignments above.
                destinationRelationFromDocumentToParticipation.Function = string.Join(" - ", new string[] { legalEntityItem.BodyName, legalEntityItem.FunctionInBody }
                    .Where(item => !string.IsNullOrEmpty(item)));

                _destinationDatabaseContext.RegisterRelation<KrsDocument, KrsRelationFromDocumentToParticipation, KrsParticipation>
                               (krsDocumentId, destinationRelationFromDocumentToParticipation.Id, destinationParticipation.Id);

                // The registration event is created only when there is at least one registration
                // index. It reuses the Function text as its title and the joined index string as
                // its documents.
                if (legalEntityItem.RegistrationDocuments != null && legalEntityItem.RegistrationDocuments.Count > 0)
                {
                    destinationParticipation.RegistrationDocuments = DocumentIndexesToString(legalEntityItem.RegistrationDocuments);
                    destinationRelationFromDocumentToParticipation.RegistrationDocuments = destinationParticipation.RegistrationDocuments;

                    var destinationEvent = _destinationDatabaseContext.CreateObject<KrsEventFromDocumentToLegalEntity>();
                    destinationEvent.EventDocuments = destinationRelationFromDocumentToParticipation.RegistrationDocuments;
                    destinationEvent.EventTitle = destinationRelationFromDocumentToParticipation.Function;
                    destinationEvent.EventType = "wpis";

                    // Looks up each index under krsDocumentId_index and skips indexes with no
                    // parsed date. Example: indexes {2, 5} both with dates give the earlier date
                    // as DateFrom; with no dates, DateFrom and EventDate stay unset but the event
                    // is still registered.
                    var validDates = legalEntityItem.RegistrationDocuments
                        .Where(idx => _changeDocumentDatesDict.ContainsKey(krsDocumentId + $"_{idx}"))
                        .Select(idx => _changeDocumentDatesDict[krsDocumentId + $"_{idx}"]);

                    DateTime? minDate = validDates.Any() ? validDates.Min() : (DateTime?)null;

                    if (minDate.HasValue)
                    {
                        destinationParticipation.DateFrom = minDate.Value;
                        destinationRelationFromDocumentToParticipation.DateFrom = minDate.Value;
                        destinationEvent.EventDate = minDate.Value;
                    }

                    _destinationDatabaseContext.RegisterRelation<KrsDocument, KrsEventFromDocumentToLegalEntity, LegalEntity>(krsDocumentId, destinationEvent.Id, legalEntityId);
                }

                // Cancellation mirrors registration but takes the latest known date, which becomes
                // DateTo and the event date.
                if (legalEntityItem.CancelationDocuments != null && legalEntityItem.CancelationDocuments.Count > 0)
                {
                    destinationParticipation.CancelationDocuments = DocumentIndexesToString(legalEntityItem.CancelationDocuments);
                    destinationRelationFromDocumentToParticipation.CancelationDocuments = destinationParticipation.CancelationDocuments;

                    var destinationEvent = _destinationDatabaseContext.CreateObject<KrsEventFromDocumentToLegalEntity>();
                    destinationEvent.EventDocuments = destinationRelationFromDocumentToParticipation.CancelationDocuments;
                    destinationEvent.EventTitle = destinationRelationFromDocumentToParticipation.Function;
                    destinationEvent.EventType = "wykreślenie";

                    var validDates = legalEntityItem.CancelationDocuments
                        .Where(idx => _changeDocumentDatesDict.ContainsKey(krsDocumentId + $"_{idx}"))
                        .Select(idx => _changeDocumentDatesDict[krsDocumentId + $"_{idx}"]);

                    DateTime? maxDate = validDates.Any() ? validDates.Max() : (DateTime?)null;

                    if (maxDate.HasValue)
                    {
                        destinationParticipation.DateTo = maxDate.Value;
                        destinationRelationFromDocumentToParticipation.DateTo = maxDate.Value;
                        destinationEvent.EventDate = maxDate.Value;
                    }

                    _destinationDatabaseContext.RegisterRelation<KrsDocument, KrsEventFromDocumentToLegalEntity, LegalEntity>(krsDocumentId, destinationEvent.Id, legalEntityId);
                }

                // Each index becomes its own relation to a KrsChangeDocument of this document; an
                // index missing from _changeDocumentsDict throws there, while a null set adds
                // nothing.
                AddRelationsToDocuments<KrsParticipation, KrsRelationFromParticipationToRegistrationDocument, KrsChangeDocument>
                    (krsDocumentId, destinationParticipation.Id, legalEntityItem.RegistrationDocuments);

                AddRelationsToDocuments<KrsParticipation, KrsRelationFromParticipationToCancelationDocument, KrsChangeDocument>
                    (krsDocumentId, destinationParticipation.Id, legalEntityItem.CancelationDocuments);

                // Every participation is linked to its legal entity, even when the direct document
                // link below is skipped.
                var destinationRelationFromParticipationToLegalEntity = _destinationDatabaseContext.CreateObject<KrsRelationFromParticipationToLegalEntity>();

                _destinationDatabaseContext.RegisterRelation<KrsParticipation, KrsRelationFromParticipationToLegalEntity, LegalEntity>
                    (destinationParticipation.Id, destinationRelationFromParticipationToLegalEntity.Id, legalEntityId);

                //relacja bezpośrednia tylko z podmiotem
                if (_documentToLegalEntity.Add(krsDocumentId + "_" + legalEntityId)) //dodaj tylko 1 taką relację ze względu na ograniczenie na serwerze
                {
                    // The set key joins document and entity Ids, so an entity named in several
                    // roles gets one direct relation but still one participation per role.
                    var destinationRelationFromDocumentToLegalEntity = _destinationDatabaseContext.CreateObject<KrsRelationFromDocumentToLegalEntity>();

                    _destinationDatabaseContext.RegisterRelation<KrsDocument, KrsRelationFromDocumentToLegalEntity, LegalEntity>
                        (krsDocumentId, destinationRelationFromDocumentToLegalEntity.Id, legalEntityId);
                }
            }
        }

        /// <summary>
        /// Uses the same per-document save and validation logging as AddKrsDocuments, applied to
        /// documents whose type is "KW" in any letter case.
        /// </summary>
        private void AddKwDocuments()
        {
            var sourceDocuments = _sourceDatabaseContext.Documents.Where(d => d.DocumentType != null && d.DocumentType.Equals("KW", StringComparison.InvariantCultureIgnoreCase));

            var count = sourceDocuments.Count();
            var idx = 1;

            foreach (var sourceDocument in sourceDocuments)
            {
                _info.ShowInfo($"Eksport księgi wieczystej {sourceDocument.DocumentNumber} ({idx++}/{count})");

                AddKwDocument(sourceDocument);

                try
                {
                    _destinationDatabaseContext.SaveChanges();
                }
                catch (DbEntityValidationException ex)
                {
                    if (ex.EntityValidationErrors != null && ex.EntityValidationErrors.Count() > 0)
                    {
                        foreach (var entityValidationError in ex.EntityValidationErrors)
                        {
                            var type = "";
                            var errors = new StringBuilder();

                            if (entityValidationError.Entry != null && entityValidationError.Entry.Entity != null)
                                type = entityValidationError.Entry.Entity.GetType().FullName;

                            if (entityValidationError.ValidationErrors != null && entityValidationError.ValidationErrors.Count() > 0)
                            {
                                foreach (var validationError in entityValidationError.ValidationErrors)
                                    errors.AppendLine(validationError.ErrorMessage);
                            }

                            log.Error($"Błąd z zapisem obiektu typu: {type}\r\n{errors}");
                        }
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike the KRS path, the number is kept unprefixed. Two source KW documents with the
        /// same number make the Add into _kwDocumentNumberToIdDict throw. Change documents are
        /// added before ownerships because share events and relations read their Ids and dates.
        /// </summary>
        private void AddKwDocument(DocumentItem document)
        {
            var destinationKwDocument = _destinationDatabaseContext.CreateObject<KwDocument>();
            destinationKwDocument.SourceId = document.Id;

            destinationKwDocument.DocumentNumber = document.DocumentNumber;
            destinationKwDocument.DocumentDate = document.DocumentDate.Value;
            destinationKwDocument.FileName = document.FileName;
            destinationKwDocument.FilePath = document.FilePath;

            _kwDocumentsDict.Add(document.Id, destinationKwDocument.Id);
            _kwDocumentNumberToIdDict.Add(document.DocumentNumber, destinationKwDocument.Id);

            AddKwChangeDocuments(document, destinationKwDocument.Id);

            AddKwOwnerships(document, destinationKwDocument.Id);
        }

        /// <summary>
        /// Follows the same keying and date rules as AddKrsChangeDocuments, also copying location,
        /// type and request number. It adds notary links when the author matches a notary.
        /// </summary>
        private void AddKwChangeDocuments(DocumentItem document, string idKw)
        {
            foreach (var changeDocument in document.NkwDocuments)
            {
                var destinationNkwDocument = _destinationDatabaseContext.CreateObject<KwChangeDocument>();
                destinationNkwDocument.SourceId = changeDocument.Id;

                destinationNkwDocument.Index = changeDocument.Index;
                destinationNkwDocument.Title = changeDocument.Title;
                destinationNkwDocument.Author = changeDocument.Author;
                destinationNkwDocument.Signature = changeDocument.Signature;
                destinationNkwDocument.Location = changeDocument.Location;
                destinationNkwDocument.DocumentType = changeDocument.DocumentType;
                destinationNkwDocument.RequestNumber = changeDocument.NumberWniosku;

                // Uses the same destination-Id-plus-index key format as the KRS path, so
                // AddRelationsToDocuments serves both.
                var changeDocumentKey = idKw + "_" + changeDocument.Index;

                _changeDocumentsDict.Add(changeDocumentKey, destinationNkwDocument.Id);

                var destinationRelationFromDocumentToChangeDocument = _destinationDatabaseContext.CreateObject<KwRelationFromDocumentToChangeDocument>();
                destinationRelationFromDocumentToChangeDocument.SourceId = changeDocument.Id;
                destinationRelationFromDocumentToChangeDocument.Index = changeDocument.Index;

                DateTime changeDate;
                if(DateTime.TryParseExact(changeDocument.Date, "yyyy-MM-dd", null, DateTimeStyles.None, out changeDate))
                {
                    _changeDocumentDatesDict.Add(changeDocumentKey, changeDate);

                    destinationNkwDocument.Date = changeDate;
                    destinationRelationFromDocumentToChangeDocument.Date = changeDate;
                }

                _destinationDatabaseContext.RegisterRelation<KwDocument, KwRelationFromDocumentToChangeDocument, KwChangeDocument>
                    (idKw, destinationRelationFromDocumentToChangeDocument.Id, destinationNkwDocument.Id);

                // The author is lowercased as in AddNotaries; one with no matching notary gets no
                // notary relation. Every matching change document is linked to its notary, while
                // the KW document gets one direct link per notary through _documentToNotary.
                if (!String.IsNullOrWhiteSpace(changeDocument.Author))
                {
                    string notaryId;
                    if (_notariesDict.TryGetValue(changeDocument.Author.ToLower(), out notaryId))
                    {
                        var relationFromChangeDocumentToNotary = _destinationDatabaseContext.CreateObject<KwRelationFromChangeDocumentToNotary>();
                        _destinationDatabaseContext.RegisterRelation<KwChangeDocument, KwRelationFromChangeDocumentToNotary, Notary>
                            (destinationNkwDocument.Id, relationFromChangeDocumentToNotary.Id, notaryId);

                        if (_documentToNotary.Add(idKw + "_" + notaryId))
                        {
                            var destinationRelationFromDocumentToNotary = _destinationDatabaseContext.CreateObject<KwRelationFromDocumentToNotary>();
                            _destinationDatabaseContext.RegisterRelation<KwDocument, KwRelationFromDocumentToNotary, Notary>
                                (idKw, destinationRelationFromDocumentToNotary.Id, notaryId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds three relationship lists from section II: ownership from tables 2.2.1–2.2.5,
        /// perpetual usufruct from 2.4.2–2.4.6, and entitlement from 2.5.1–2.5.5. Each list goes to
        /// the overload below with its type, the document's destination Id and its number.
        /// </summary>
        private void AddKwOwnerships(DocumentItem document, string idKw)
        {
            using (var documentItemHelper = new DocumentItemHelper(document))
            {
                var shareRelationships = NkwRelationshipInfo.GetRelationshipsByPartNumber
                    (NkwRelationshipInfoType.Ownership,
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_1),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_2),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_3),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_4),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_5)
                );
                AddKwOwnerships(idKw, document.DocumentNumber, shareRelationships, NkwRelationshipInfoType.Ownership);

                var perpetualShareRelationships = NkwRelationshipInfo.GetRelationshipsByPartNumber
                    (NkwRelationshipInfoType.PerpetualUsufruct,
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_2),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_3),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_4),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_5),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_6)
                );
                AddKwOwnerships(idKw, document.DocumentNumber, perpetualShareRelationships, NkwRelationshipInfoType.PerpetualUsufruct);

                var possessionRelationships = NkwRelationshipInfo.GetRelationshipsByPartNumber
                    (NkwRelationshipInfoType.Entitled,
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_1),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_2),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_3),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_4),
                    documentItemHelper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_5)
                );
                AddKwOwnerships(idKw, document.DocumentNumber, possessionRelationships, NkwRelationshipInfoType.Entitled);
            }
        }

        /// <summary>
        /// Walks relationships in list order and groups neighbours. A relationship whose
        /// registration and cancellation strings, union type, part number and part value equal the
        /// current share reuses that share and only gets a link to its legal entity. Any difference
        /// starts a new KwOwnershipShare with its own document relation, events and change-document
        /// links.
        /// </summary>
        private void AddKwOwnerships(string documentId, string documentNumber, List<NkwRelationshipInfo> relationships, NkwRelationshipInfoType relationshipType)
        {
            if (relationships == null || relationships.Count == 0)
                return;

            // Holds the share made for an earlier relationship. Only the most recent share can be
            // reused, so equal shares separated by a different one become two objects.
            KwOwnershipShare ownershipShare = null;

            const string SHARE_TYPE_OWNERSHIP = "własność";
            const string SHARE_TYPE_PERPETUAL_USUFRUCT = "użytkowanie wieczyste";
            const string SHARE_TYPE_POSSESSION = "władanie";

            foreach (var relationship in relationships)
            {
                string entityName = relationship.Entity.GetEntityName();
                string krs = relationship.Entity.GetLatestAttributeValue(NkwAttributeTypeItem.ATTRIBUTE_KRS);
                string regon = relationship.Entity.GetLatestAttributeValue(NkwAttributeTypeItem.ATTRIBUTE_REGON);
                string pesel = relationship.Entity.GetLatestAttributeValue(NkwAttributeTypeItem.ATTRIBUTE_PESEL);

                // As in the KRS path, the NIP slot is empty, so only entities stored without a NIP
                // can match.
                var legalEntitiesKey = entityName + "|" + krs + "|" + regon + "||" + pesel;

                // Removes the space after a leading quote, so that " Gamma"|... becomes
                // "Gamma"|... before the lookup.
                if (legalEntitiesKey.StartsWith("\" "))
                    legalEntitiesKey = "\"" + legalEntitiesKey.Substring(2);

                string legalEntityId;
                // A relationship whose entity has no stored key stops the export with an
                // exception.
                if (!_legalEntitiesDict.TryGetValue(legalEntitiesKey, out legalEntityId))
                    throw new Exception("!!!!");

                // Example: two co-owners both with part number "1", value "1/2" and registration
                // index {4}. The first creates the share; for the second all five fields match, so
                // it only adds its own link to the shared share. Null index strings compare equal.
                if (ownershipShare == null ||
                    ownershipShare.RegistrationDocuments != DocumentIndexesToString(relationship.RegistrationDocuments) ||
                    ownershipShare.CancelationDocuments != DocumentIndexesToString(relationship.CancelationDocuments) ||
                    ownershipShare.CommonalityType != relationship.UnionType ||
                    ownershipShare.ShareNumber != relationship.PartNumber ||
                    ownershipShare.ShareValue != relationship.PartValue
                    )
                {
                    ownershipShare = _destinationDatabaseContext.CreateObject<KwOwnershipShare>();

                    var destinationRelationFromDocumentToOwnershipShare = _destinationDatabaseContext.CreateObject<KwRelationFromDocumentToOwnershipShare>();

                    if (!String.IsNullOrWhiteSpace(relationship.UnionType))
                        ownershipShare.CommonalityType = relationship.UnionType;

                    ownershipShare.ShareNumber = relationship.PartNumber;
                    destinationRelationFromDocumentToOwnershipShare.ShareNumber = relationship.PartNumber;

                    ownershipShare.ShareValue = relationship.PartValue;

                    // Stores the share type text for the three known relationship types; any other
                    // value leaves ShareType unset.
                    switch (relationshipType)
                    {
                        case NkwRelationshipInfoType.Ownership:
                            ownershipShare.ShareType = SHARE_TYPE_OWNERSHIP;
                            break;
                        case NkwRelationshipInfoType.PerpetualUsufruct:
                            ownershipShare.ShareType = SHARE_TYPE_PERPETUAL_USUFRUCT;
                            break;
                        case NkwRelationshipInfoType.Entitled:
                            ownershipShare.ShareType = SHARE_TYPE_POSSESSION;
                            break;
                    }

                    destinationRelationFromDocumentToOwnershipShare.ShareType = ownershipShare.ShareType;

                    if (relationship.RegistrationDocuments != null && relationship.RegistrationDocuments.Count > 0)
                    {
                        ownershipShare.RegistrationDocuments = DocumentIndexesToString(relationship.RegistrationDocuments);
                        destinationRelationFromDocumentToOwnershipShare.RegistrationDocuments = ownershipShare.RegistrationDocuments;

                        var destinationEvent = _destinationDatabaseContext.CreateObject<KwEventFromDocumentToLegalEntity>();
                        // The title joins share type and part number with " - ".
                        destinationEvent.EventTitle = destinationRelationFromDocumentToOwnershipShare.ShareType + " - " + destinationRelationFromDocumentToOwnershipShare.ShareNumber; ;
                        destinationEvent.EventDocuments = destinationRelationFromDocumentToOwnershipShare.RegistrationDocuments;
                        destinationEvent.EventType = "wpis";

                        // The earliest parsed date of the registration indexes becomes DateFrom
                        // and the event date; without any parsed date both stay unset, but the
                        // event is still registered.
                        var validDates = relationship.RegistrationDocuments
                            .Where(idx => _changeDocumentDatesDict.ContainsKey(documentId + $"_{idx}"))
                            .Select(idx => _changeDocumentDatesDict[documentId + $"_{idx}"]);

                        if (validDates.Any())
                        {
                            DateTime firstDate = validDates.Min();
                            ownershipShare.DateFrom = firstDate;
                            destinationRelationFromDocumentToOwnershipShare.DateFrom = firstDate;
                            destinationEvent.EventDate = firstDate;
                        }

                        _destinationDatabaseContext.RegisterRelation<KwDocument, KwEventFromDocumentToLegalEntity, LegalEntity>
                            (documentId, destinationEvent.Id, legalEntityId);
                    }

                    if (relationship.CancelationDocuments != null && relationship.CancelationDocuments.Count > 0)
                    {
                        ownershipShare.CancelationDocuments = DocumentIndexesToString(relationship.CancelationDocuments);
                        destinationRelationFromDocumentToOwnershipShare.CancelationDocuments = ownershipShare.CancelationDocuments;

                        var destinationEvent = _destinationDatabaseContext.CreateObject<KwEventFromDocumentToLegalEntity>();
                        destinationEvent.EventTitle = destinationRelationFromDocumentToOwnershipShare.ShareType + " - " + destinationRelationFromDocumentToOwnershipShare.ShareNumber; ;
                        destinationEvent.EventDocuments = destinationRelationFromDocumentToOwnershipShare.CancelationDocuments;
                        destinationEvent.EventType = "wykreślenie";

                        var validDates = relationship.CancelationDocuments
                            .Where(idx => _changeDocumentDatesDict.ContainsKey(documentId + $"_{idx}"))
                            .Select(idx => _changeDocumentDatesDict[documentId + $"_{idx}"]);

                        // The latest parsed date of the cancellation indexes becomes DateTo and
                        // the event date.
                        if (validDates.Any())
                        {
                            DateTime lastDate = validDates.Max();
                            ownershipShare.DateTo = lastDate;
                            destinationRelationFromDocumentToOwnershipShare.DateTo = lastDate;
                            destinationEvent.EventDate = lastDate;
                        }

                        _destinationDatabaseContext.RegisterRelation<KwDocument, KwEventFromDocumentToLegalEntity, LegalEntity>
                            (documentId, destinationEvent.Id, legalEntityId);
                    }

                    // Set only on new shares; a reused share already carries the number of the
                    // same document, since reuse happens within one call.
                    ownershipShare.DocumentNumber = documentNumber;

                    _destinationDatabaseContext.RegisterRelation<KwDocument, KwRelationFromDocumentToOwnershipShare, KwOwnershipShare>
                        (documentId, destinationRelationFromDocumentToOwnershipShare.Id, ownershipShare.Id);

                    AddRelationsToDocuments<KwOwnershipShare, KwRelationFromOwnershipShareToRegistrationDocument, KwChangeDocument>
                        (documentId, ownershipShare.Id, relationship.RegistrationDocuments);

                    AddRelationsToDocuments<KwOwnershipShare, KwRelationFromOwnershipShareToCancelationDocument, KwChangeDocument>
                        (documentId, ownershipShare.Id, relationship.CancelationDocuments);
                }

                // Runs for every relationship, whether its share is new or reused, so each
                // co-owner gets its own link to the shared KwOwnershipShare.
                var destinationRelationFromOwnershipShareToLegalEntity = _destinationDatabaseContext.CreateObject<KwRelationFromOwnershipShareToLegalEntity>();

                _destinationDatabaseContext.RegisterRelation<KwOwnershipShare, KwRelationFromOwnershipShareToLegalEntity, LegalEntity>
                    (ownershipShare.Id, destinationRelationFromOwnershipShareToLegalEntity.Id, legalEntityId);

                //relacja bezpośrednia tylko z podmiotem
                if (_documentToLegalEntity.Add(documentId + "_" + legalEntityId)) //dodaj tylko 1 taką relację ze względu na ograniczenie na serwerze
                {
                    // At most one direct link per KW document and entity, through the same set the
                    // KRS path uses.
                    var destinationRelationFromDocumentToLegalEntity = _destinationDatabaseContext.CreateObject<KwRelationFromDocumentToLegalEntity>();

                    _destinationDatabaseContext.RegisterRelation<KwDocument, KwRelationFromDocumentToLegalEntity, LegalEntity>
                        (documentId, destinationRelationFromDocumentToLegalEntity.Id, legalEntityId);
                }
            }
        }

        /// <summary>
        /// Serves KRS participations and KW shares with one generic routine. The relation object is
        /// handled as dynamic, so TRelationToDocument must expose Index, Date and Id, or a
        /// RuntimeBinderException is raised at run time. For each index it finds the change
        /// document under documentId_index, throws if none exists, copies the Index and any known
        /// Date, and registers share → relation → change document.
        /// </summary>
        private void AddRelationsToDocuments<TShare, TRelationToDocument, TChangeDocument>(string documentId, string shareId, HashSet<int> documentIndexes)
        {
            if (documentIndexes == null || documentIndexes.Count == 0)
                return;

            foreach (var documentIndex in documentIndexes)
            {
                var changeDocumentKey = documentId + "_" + documentIndex;

                string changeDocumentId;
                if (!_changeDocumentsDict.TryGetValue(changeDocumentKey, out changeDocumentId))
                    throw new Exception("!!!");

                dynamic relation = _destinationDatabaseContext.CreateObject<TRelationToDocument>();
                relation.Index = documentIndex;

                DateTime changeDocumentDate;
                if(_changeDocumentDatesDict.TryGetValue(changeDocumentKey, out changeDocumentDate))
                    relation.Date = changeDocumentDate;

                _destinationDatabaseContext.RegisterRelation<TShare, TRelationToDocument, TChangeDocument>
                    (shareId, relation.Id, changeDocumentId);
            }
        }

        /// <summary>
        /// Joins the indexes with commas in set enumeration order, so {3, 7} gives "3,7". Null or
        /// empty input gives null, which the ownership grouping compares as equal to an unset
        /// field.
        /// </summary>
        private static string DocumentIndexesToString(HashSet<int> documentIndexes)
        {
            if (documentIndexes == null || documentIndexes.Count == 0)
                return null;

            return string.Join(",", documentIndexes);
        }

        /// <summary>
        /// Returns early for a blank entity Id or value. The key is type name plus value, for
        /// example "NipNumber_555": the first use creates the number object and later uses reuse
        /// its Id. A new relation object linking the entity to the number is made on every call.
        /// </summary>
        private void AddReferenceNumber<ReferenceNumberType, RelationToReferenceNumberType>(string legalEntityId, string referenceNumberValue)
        {
            if (string.IsNullOrWhiteSpace(legalEntityId) || string.IsNullOrWhiteSpace(referenceNumberValue))
                return;

            var referenceNumberKey = typeof(ReferenceNumberType).Name + "_" + referenceNumberValue;

            string referenceNumberId;

            if (!_referenceNumbersDict.TryGetValue(referenceNumberKey, out referenceNumberId))
            {
                var referenceNumber = _destinationDatabaseContext.CreateObject<ReferenceNumberType>();

                // Sets Number through the concrete type matched by name; a type outside the four
                // cases gets an object with no Number assigned.
                switch (typeof(ReferenceNumberType).Name)
                {
                    case nameof(KrsNumber):
                        (referenceNumber as KrsNumber).Number = referenceNumberValue;
                        break;
                    case nameof(RegonNumber):
                        (referenceNumber as RegonNumber).Number = referenceNumberValue;
                        break;
                    case nameof(NipNumber):
                        (referenceNumber as NipNumber).Number = referenceNumberValue;
                        break;
                    case nameof(PeselNumber):
                        (referenceNumber as PeselNumber).Number = referenceNumberValue;
                        break;
                }

                // The generic parameters have no constraint, so the number and relation objects
                // are read through BaseItem to reach their Id.
                referenceNumberId = (referenceNumber as BaseItem).Id;
                _referenceNumbersDict.Add(referenceNumberKey, referenceNumberId);
            }

            var relation = _destinationDatabaseContext.CreateObject<RelationToReferenceNumberType>() as BaseItem;

            _destinationDatabaseContext.RegisterRelation<LegalEntity, RelationToReferenceNumberType, ReferenceNumberType>
                (legalEntityId, relation.Id, referenceNumberId);
        }

        /// <summary>
        /// Runs the query in KsięgiWieczysteWRelacji.txt and reads each row by position: 0 source
        /// document id, 1 related KW number, 2 domain name, 3 relation type, 4 additional
        /// information.
        /// </summary>
        private void AddKwRelations()
        {
            _info.ShowInfo("Wyliczenie i eksport relacji pomiędzy księgami wieczystymi");

            var sqlFilePath = ApplicationLocationProvider.GetSubDirectoryPath("txt", "Export", "KsięgiWieczysteWRelacji.txt");
            var sql = File.ReadAllText(sqlFilePath);

            var table = _sourceDatabaseContext.ExecuteQuery(sql);

            foreach (DataRow row in table.Rows)
            {
                // int.Parse throws FormatException for a DBNull value, whose ToString is empty, or
                // for any non-numeric text.
                var idSource = int.Parse(row[0].ToString());

                string idSourceDoc;
                // Rows whose source document was not exported as KW are skipped.
                if (!_kwDocumentsDict.TryGetValue(idSource, out idSourceDoc))
                    continue;

                var kwNumber = row[1] as string;

                if (String.IsNullOrWhiteSpace(kwNumber))
                    continue;

                string idDestinationDoc;
                // A related number that was never exported gets a placeholder KwDocument holding
                // only its number. Adding it to the dictionary makes later rows with the same
                // number point at the same placeholder.
                if (!_kwDocumentNumberToIdDict.TryGetValue(kwNumber, out idDestinationDoc))
                {
                    var document = _destinationDatabaseContext.CreateObject<KwDocument>();
                    document.DocumentNumber = kwNumber;
                    idDestinationDoc = document.Id;

                    _kwDocumentNumberToIdDict.Add(kwNumber, idDestinationDoc);
                }

                // A row that points a document at itself, including through its own number, is
                // skipped.
                if (idSourceDoc.Equals(idDestinationDoc))
                    continue;

                var domainName = row[2] as string;
                var relationType = row[3] as string;
                var additionalInformation = row[4] as string;

                var relationFromDocumentToDocument = _destinationDatabaseContext.CreateObject<KwRelationFromDocumentToDocument>();

                // Blank optional columns leave the matching relation fields unset.
                if (!String.IsNullOrWhiteSpace(domainName))
                    relationFromDocumentToDocument.DomainName = domainName;

                if (!String.IsNullOrWhiteSpace(relationType))
                    relationFromDocumentToDocument.RelationType = relationType;

                if (!String.IsNullOrWhiteSpace(additionalInformation))
                    relationFromDocumentToDocument.AdditionalInformation = additionalInformation;

                // No set guards this call, so repeated rows for the same pair register repeated
                // relations.
                _destinationDatabaseContext.RegisterRelation<KwDocument, KwRelationFromDocumentToDocument, KwDocument>
                    (idSourceDoc, relationFromDocumentToDocument.Id, idDestinationDoc);
            }
        }
    }
}
