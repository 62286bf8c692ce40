/*
 * Builds a new SQLite project store from the sample PDFs, then checks that MSiG, KRS and
 * land-register (NKW) documents are stored, read back, deleted, upgraded and reported on. NewStore
 * deletes the project file and opens a context. For each sample it adds the DocumentItem and then
 * the parsed content. It then disposes the context and opens a new one, so every test reads what
 * was actually written. Sample finds the test data by walking up from the binary folder to the
 * solution file. All tests use one project name and rely on NewStore deleting the file first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MivoVo.Common.Models;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports;
using MivoVo.Common.Reports.Nkw;
using MivoVo.Database;
using MivoVo.Document.Krs;
using MivoVo.Document.Msg;
using MivoVo.Document.Nkw;
using MivoVo.Document.Pdf;
using MivoVo.Utils;
using Xunit;

namespace MivoVo.Tests.Database
{
    public class DatabaseContextTests
    {
        /// <summary>
        /// This single project file is shared by every test, so each test must build its store
        /// through NewStore to start from empty.
        /// </summary>
        private const string Project = "test_database";

        private static FileInfo Sample(string name)
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up one folder at a time until the folder holds MivoVo.sln. If no folder does,
            // Parent becomes null and the loop throws NullReferenceException.
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            return new FileInfo(Path.Combine(root.FullName, "tests", "Data", name));
        }

        /// <summary>
        /// A new store from the template holding the samples, stored the way ProcessFiles does.
        /// </summary>
        private static DatabaseContext NewStore(params string[] samples)
        {
            File.Delete(ApplicationLocationProvider.GetSubDirectoryPath("Projekty", Project + ".sqlite"));
            var context = DatabaseContext.GetDatabaseContext(Project, true, false);
            foreach (var sample in samples)
            {
                var file = Sample(sample);
                // Samples whose name starts with msig are read by MsgDocumentInfo directly. KRS
                // and NKW samples go through Controller, which later also parses their content.
                var controller = sample.StartsWith("msig") ? null : new Controller();
                var info = controller == null ? MsgDocumentInfo.CreateMsgDocumentInfo(file) : controller.GetPdfDocumentInfo(file);
                // The stored item takes its type name, number and date from the detected info, and
                // its file name and full path from the sample file.
                var documentItem = new DocumentItem { DocumentType = info.DocumentType.ToString(), DocumentNumber = info.DocumentId, DocumentDate = info.DocumentDate, FileName = file.Name, UpdateDate = DateTime.Now, FilePath = file.FullName };
                using (var helper = new DocumentItemHelper(documentItem))
                {
                    // The item is added before its content, and each content call receives the
                    // helper that wraps this same item.
                    context.AddDocument(documentItem, false);
                    if (controller == null)
                        context.AddMsg(helper, new MsgDocument((MsgDocumentInfo)info), true);
                    else if (sample.StartsWith("krs"))
                        context.AddKrs(helper, (KrsDocument)controller.GetDocument(file, PdfDocumentType.KrsDocument), true);
                    else
                        context.AddNkw(helper, (NkwDocument)controller.GetDocument(file, PdfDocumentType.NkwDocument), true);
                }
            }
            // Disposing and opening a new context with the second argument false means the tests
            // read the stored rows, not objects still held in memory.
            context.Dispose();
            return DatabaseContext.GetDatabaseContext(Project, false, false);
        }

        private static int Rows(DatabaseContext context, string table)
        {
            // The table name is quoted into the SQL. The count comes back as the single cell of a
            // DataTable and is converted to int from the provider's numeric type.
            return Convert.ToInt32(context.ExecuteQuery($"SELECT count(*) FROM \"{table}\"").Rows[0][0]);
        }

        [Fact]
        public void MsgIsStoredFoundAndDeletedWithAllItsRows()
        {
            using (var context = NewStore("msig.pdf"))
            {
                // The MSiG sample is found by its issue number. Its section III holds one table,
                // and the object with the lowest NumberInParent is the bankruptcy notice.
                var document = context.GetDocumentByDocumentId("MSIG (7012) 52/2024");
                var section = document.MsgSections.Single(s => s.Number == "III.");
                var notice = section.MsgTables.Single().MsgObjects.OrderBy(o => o.NumberInParent).First();
                Assert.Equal("Postanowienie o ogłoszeniu upadłości", notice.TableTitle);
                Assert.Equal("0000123456", notice.KRS);
                // There are three object rows, one for each announcement in the sample.
                Assert.Equal(3, Rows(context, "MsgObjectItems"));
            }

            // Deleted as ProcessFiles replaces a document: its rows are not loaded, the store drops them.
            using (var context = DatabaseContext.GetDatabaseContext(Project, false, false))
            {
                context.DeleteDocument(context.GetDocumentByDocumentId("MSIG (7012) 52/2024"), true);

                Assert.Null(context.GetDocumentByDocumentId("MSIG (7012) 52/2024"));
                // Summing the three counts checks every child table at once, because any row left
                // behind makes the total non-zero.
                Assert.Equal(0, Rows(context, "MsgSectionItems") + Rows(context, "MsgTableItems") + Rows(context, "MsgObjectItems"));
            }
        }

        [Fact]
        public void KrsIsReadBackThroughDocumentItemHelper()
        {
            using (var context = NewStore("krs.pdf"))
            using (var helper = new DocumentItemHelper(context.GetDocumentByDocumentId("0000654321")))
            {
                // Members of the body come from section D2, table 2.1. Each surname is the last
                // value of its attribute, and the order must match the stored order.
                var persons = helper.GetKrsObjects(KrsSectionTypeItem.SECTION_D2, KrsTableTypeItem.TABLE_2_1, KrsAttributeTypeItem.ATTRIBUTE_DANE_OSOB_WCHODZACYCH_W_SKLAD_ORGANU);
                Assert.Equal(new[] { "WIŚNIEWSKI", "ZIELIŃSKA" }, persons.Select(p => p.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWISKO).GetLastKrsAttributeValue().Value));
                // The entity fields the iBase export reads: the latest name, numbers from "REGON/NIP".
                var entity = helper.GetKrsObjects(KrsSectionTypeItem.SECTION_D1, KrsTableTypeItem.TABLE_1_1).Single();
                Assert.Equal("ZIELONY MOST SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ", entity.EntityName);
                // The three numbers are compared as one array, so a failure shows all of them
                // together.
                Assert.Equal(new[] { "0000654321", "021234567", "8971234567" }, new[] { entity.KRS, entity.REGON, entity.NIP });
                // Document number 2 of the entry keeps its date as text in yyyy-MM-dd form.
                Assert.Equal("2022-01-20", helper.GetKrsDocument(2).Date);
                // The per-document reports of the CSV export find their sections and tables.
                Assert.All(ReportBase.Reports.Where(r => r.DocumentType == "KRS"), r => Assert.NotEmpty(r.GetReport(helper)));
            }
        }

        [Fact]
        public void NkwIsReadBackThroughDocumentItemHelper()
        {
            using (var context = NewStore("nkw.pdf"))
            using (var helper = new DocumentItemHelper(context.Documents.Single()))
            {
                // The PESEL attribute of Dział II, table 2.2.5 has one value per owner.
                // GetLastAttributeValues joins the last value of each with a comma and no space.
                var pesel = helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_5, NkwAttributeTypeItem.ATTRIBUTE_PESEL);
                Assert.Equal("70010112345,60060612345", helper.GetLastAttributeValues(pesel));
                // The set {1} picks the document numbered 1, and exactly one must match.
                Assert.Equal("UMOWA SPRZEDAŻY", helper.GetNkwDocuments(new HashSet<int> { 1 }).Single().Title);
                // Per-document reports of the CSV export over Dział II, Dział IV and the documents.
                Assert.All(new ReportBase[] { new NkwOwnershipsReport(), new NkwMortgagesReport(), new NkwDocumentsReport(), new NkwInfoReport() }, r => Assert.NotEmpty(r.GetReport(helper)));
            }
        }

        [Fact]
        public void ParametersAreKeptWhenAnOlderStoreIsBroughtUpToTheTemplate()
        {
            string templateVersion;
            // The template's version is read first, because it is the value the upgraded store
            // must reach.
            using (var template = DatabaseContext.GetDatabaseContext("_template", true, true))
                templateVersion = template.GetParameterValue("DatabaseVersion");
            using (var context = NewStore("msig.pdf"))
            {
                // A custom parameter together with version "0" makes the store look older than the
                // template while it holds a value that must survive the upgrade.
                context.SaveParameterValue("przybornik", "[]");
                context.SaveParameterValue("DatabaseVersion", "0");
            }

            // Opening with both flags true upgrades the store. The three checks require the
            // version to be raised, the custom parameter kept and the stored document kept.
            using (var context = DatabaseContext.GetDatabaseContext(Project, true, true))
            {
                Assert.Equal(templateVersion, context.GetParameterValue("DatabaseVersion"));
                Assert.Equal("[]", context.GetParameterValue("przybornik"));
                Assert.NotNull(context.GetDocumentByDocumentId("MSIG (7012) 52/2024"));
            }
        }

        [Fact]
        public void EachReportQueryRunsAndAnUnknownNameGivesNull()
        {
            // The same split as ReportInfo: the first line names the report, the rest is its query.
            var reports = Directory.GetFiles(ApplicationLocationProvider.GetSubDirectoryPath("txt", "Report"), "*.txt")
                .Select(f => File.ReadAllText(f).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                .ToDictionary(l => l[0], l => string.Join(" ", l.Skip(1)));

            // All three samples are loaded so that every report query meets data from each
            // document type.
            using (var context = NewStore("msig.pdf", "krs.pdf", "nkw.pdf"))
            using (var reportHelper = new ReportHelper(context, reports))
            {
                // The samples name no related land registers, so that report runs with no rows.
                Assert.All(reports.Keys, name => Assert.NotNull(reportHelper.DoReport(name)));
                // Across the three samples, Podmioty gives five entities. Columns 3 and 4 are
                // REGON and NIP.
                var entities = reportHelper.DoReport("Podmioty").Rows.Cast<DataRow>().ToList();
                Assert.Equal(5, entities.Count);
                // The KRS field "REGON: ..., NIP: ..." is split into its two numbers.
                Assert.Contains(entities, row => "021234567".Equals(row[3]) && "8971234567".Equals(row[4]));
                // Twelve natural persons are expected in total across the samples.
                Assert.Equal(12, reportHelper.DoReport("Osoby fizyczne").Rows.Count);
                Assert.Equal("NOTARIUSZ ANNA NOWAK", reportHelper.DoReport("Notariusze").Rows.Cast<DataRow>().Single()[0]);
                // A name that is not among the report files gives null rather than an exception.
                Assert.Null(reportHelper.DoReport("Brak takiego raportu"));
            }
        }
    }
}
