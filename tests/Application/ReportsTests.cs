/*
 * Runs the report jobs end to end on sample PDFs that are copied into a new temp folder for each
 * test. The CSV export first reads the samples into a SQLite store for a named project, then
 * writes one CSV per report and keeps the report rows on each document. The folder runs of
 * ApplicationController process a folder in the background and raise Log and ThreadEnded, which a
 * Run wraps so a test can wait for the end and then search the messages. Report files are read
 * back as Windows-1250 lines, header first.
 */
using MivoVo.Application.Controllers;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports;
using MivoVo.Common.Reports.Nkw.Info;
using MivoVo.Database;
using MivoVo.Document.Krs;
using MivoVo.Document.Krs.Reports;
using MivoVo.Document.Nkw;
using MivoVo.Document.Nkw.Reports;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace MivoVo.Tests.Application
{
    /// <summary>
    /// The main window's report jobs: the CSV export of DataRepositoryController and the folder runs
    /// of ApplicationController, called as DataRepositoryForm calls them.
    /// </summary>
    public class ReportsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so each test gets its own GUID-named folder and
        /// never sees another test's samples or outputs.
        /// </summary>
        private readonly DirectoryInfo _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MivoVoReportsTests", Guid.NewGuid().ToString("N")));

        /// <summary>
        /// Ties one controller to its collected messages and an end signal, hooked up in the
        /// constructor so that messages from a started run are caught.
        /// </summary>
        private class Run
        {
            public readonly ApplicationController Controller = new ApplicationController();
            public readonly List<string> Log = new List<string>();
            public readonly ManualResetEventSlim Ended = new ManualResetEventSlim();

            public Run()
            {
                // Messages arrive from the worker while the test thread reads them, so both the
                // writer and Logged lock the list.
                Controller.Log += message => { lock (Log) Log.Add(message); };
                // A test waits on this with a timeout; Wait returns false if ThreadEnded never
                // fired within it.
                Controller.ThreadEnded += () => Ended.Set();
            }

            public bool Logged(string text)
            {
                // Matches only the text after the " - " separator, so the leading part of a
                // message is ignored; Contains also accepts fragments such as "[krs" in the abort
                // test.
                lock (Log) return Log.Any(l => l.Contains(" - " + text));
            }
        }

        public void Dispose()
        {
            // The recursive delete also removes the caches and report files that the runs wrote
            // beside the samples.
            _folder.Delete(true);
        }

        /// <summary>
        /// Climbs from the test binary folder until it finds MivoVo.sln, then copies
        /// tests/Data/name into the temp folder, renamed if copyName is given. If no ancestor holds
        /// the solution, Parent becomes null and the loop throws. File.Copy throws if the target
        /// exists, so the same name can't be copied twice without copyName.
        /// </summary>
        private string Sample(string name, string copyName = null)
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            var copy = Path.Combine(_folder.FullName, copyName ?? name);
            File.Copy(Path.Combine(root.FullName, "tests", "Data", name), copy);
            return copy;
        }

        private static string[] Csv(string path)
        {
            // Windows-1250 is the code page the Polish letters in the expected rows are matched
            // against.
            return File.ReadAllLines(path, Encoding.GetEncoding(1250));
        }

        [Fact]
        public void CsvExportWritesEveryReportMaskedAndReusesReportsCachedOnDocuments()
        {
            var project = "app-csv";
            // The store sits under Projekty in the binary folder, outside the temp folder, so a
            // file left by an earlier run is deleted first.
            var store = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projekty", project + ".sqlite");
            if (File.Exists(store))
                File.Delete(store);
            var samples = new[] { Sample("krs.pdf"), Sample("nkw.pdf"), Sample("msig.pdf") };
            var export = _folder.CreateSubdirectory("csv").FullName;
            var window = new DataRepositoryControllerTests.MainWindow();
            string cached;
            using (var controller = new DataRepositoryController(project))
            {
                // The same window object receives every callback of both calls, and its Lines are
                // checked for errors below.
                controller.ProcessFiles(samples, window, window, window);
                controller.ExportToCsv(export, window);
            }

            Assert.DoesNotContain(window.Lines, l => l.StartsWith("ERROR"));
            foreach (var report in ReportBase.Reports)
                Assert.Equal(report.GetHeader(), Csv(Path.Combine(export, report.FileName))[0]);
            // Rows of all three samples, every tenth character masked while the licence refuses.
            Assert.Equal("000065432_;ZIELONY _OST SPÓŁK_ Z OGRANI_ZONĄ ODPO_IEDZIALNO_CIĄ;SPÓŁK_ Z OGRANI_ZONĄ ODPO_IEDZIALNO_CIĄ;TAK;N_E;2024-03_12 10:15:_2;krs.pdf",
                Csv(Path.Combine(export, "KRS - Raport z zestawieniem dokumentów.csv"))[1]);
            // Counts include the header, so the extended ownership report has five data rows and
            // the other two reports have one each.
            Assert.Equal(new[] { 6, 2, 2 }, new[] { "KW - Raport z zestawieniem własności (rozszerzony).csv", "KW - Raport z zestawieniem użytkowników wieczystych.csv",
                "KW - Raport z zestawieniem praw, roszczeń i ograniczeń.csv" }
                .Select(f => Csv(Path.Combine(export, f)).Length));
            Assert.Contains(Csv(Path.Combine(export, "Repozytorium - Zestawienie podmiotów.csv")), l => l.StartsWith("BETA SPÓŁ_A AKCYJNA_w Łodzi;"));
            // The struck-out owner's "Wykreślenie" row: the book type of table 0.1, the deed title's ';' as ','.
            Assert.Contains("WR1K/0012_456/7;NIE_UCHOMOŚĆ _RUNTOWA;O_oba fizyc_na;ADAMCZ_K --- ROM_N ---;600_0612345;;;;Własność;Wykreślen_e;3;1/2;W_PÓLNOŚĆ U_AMKOWA;4;_nna podst_wa;NOTARI_SZ ANNA N_WAK;2022-_6-15;REP._A NR 3456_2022;;UMO_A ZNIESIE_IA WSPÓŁW_ASNOŚCI, _PRZEDAŻ U_ZIAŁU",
                Csv(Path.Combine(export, "KW - Raport z zestawieniem właścicieli.csv")));
            // The district column is found by its header name rather than its position.
            var extended = Csv(Path.Combine(export, "KW - Raport z zestawieniem własności (rozszerzony).csv")).Select(l => l.Split(';')).ToList();
            Assert.Equal("KRZYKI", extended[1][Array.IndexOf(extended[0], "Lokalizacja nieruchomości - dzielnica")]);

            // The second export takes the rows kept on each document.
            using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
            {
                // This count is taken after the first export, so the second export can be shown to
                // add no rows.
                cached = context.ExecuteQuery("SELECT COUNT(*) FROM ReportItems").Rows[0][0].ToString();
                // Overwrites the stored KRS info rows with a one-item JSON array. If the second
                // export built this report again from the document, the marker would not appear in
                // its file.
                context.ExecuteQuery("UPDATE ReportItems SET ReportBody = @body WHERE ReportType = 'KrsInfoReport'", "body", "[\"z pamięci\"]");
            }
            using (var controller = new DataRepositoryController(project))
                controller.ExportToCsv(export, window);
            // With the header skipped, the only row must be the marker, so the stored body was
            // written out as it was.
            Assert.Equal(new[] { "z pamięci" }, Csv(Path.Combine(export, "KRS - Raport z zestawieniem dokumentów.csv")).Skip(1));
            using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                Assert.Equal(cached, context.ExecuteQuery("SELECT COUNT(*) FROM ReportItems").Rows[0][0].ToString());
        }

        /// <summary>
        /// A share size entered and struck out by one document skips the document checks for its own
        /// combinations only: the next size, entered by document 4, does not pair with a kind of
        /// ownership that document 4 struck out.
        /// </summary>
        [Fact]
        public void OwnershipsReportKeepsCheckingSiblingsOfAValueStruckOutByItsOwnDocument()
        {
            // Builds an attribute from flat triples of value, from and to, numbering the values
            // from 1.
            NkwAttributeItem Attribute(string type, params string[] valueFromTo) => new NkwAttributeItem
            {
                NkwAttributeType = type,
                NkwAttributeValues = Enumerable.Range(0, valueFromTo.Length / 3).Select(i => new NkwAttributeValueItem
                    { Value = valueFromTo[3 * i], From = valueFromTo[3 * i + 1], To = valueFromTo[3 * i + 2], NumberInAttribute = i + 1 }).ToList()
            };
            // Share size 1/3 is entered and struck out by document 2, and 1/2 is entered by
            // document 4. Kind USTAWOWA runs from document 1 to 4, and UŁAMKOWA starts at 4. So
            // 1/3 pairs with both kinds, but 1/2 pairs only with UŁAMKOWA, because document 4
            // struck out USTAWOWA.
            var part = new NkwObjectItem { NkwAttributes = new List<NkwAttributeItem> {
                Attribute(NkwAttributeTypeItem.ATTRIBUTE_NUMER_UDZIALU_W_PRAWIE, "1", "1", null),
                Attribute(NkwAttributeTypeItem.ATTRIBUTE_WIELKOSC_UDZIALU, "1/3", "2", "2", "1/2", "4", null),
                Attribute(NkwAttributeTypeItem.ATTRIBUTE_RODZAJ_WSPOLNOSCI, "WSPÓLNOŚĆ USTAWOWA", "1", "4", "WSPÓLNOŚĆ UŁAMKOWA", "4", null) } };

            var relationships = NkwRelationshipInfo.GetRelationshipsByPartNumber(NkwRelationshipInfoType.Ownership, new List<NkwObjectItem> { part }, null, null, null, null);

            Assert.Equal(new[] { "1/3 WSPÓLNOŚĆ USTAWOWA", "1/3 WSPÓLNOŚĆ UŁAMKOWA", "1/2 WSPÓLNOŚĆ UŁAMKOWA" },
                relationships.Select(r => r.PartValue + " " + r.UnionType));
        }

        [Fact]
        public void FolderRunsWriteNkwAndKrsReportsAndRefuseASecondStart()
        {
            Sample("nkw.pdf");
            Sample("krs.pdf");
            var nkw = new Run();

            // The NKW run is accepted. The KRS start on the same busy controller is refused and
            // logs that processing is under way.
            Assert.True(nkw.Controller.ExecuteOperationNkw(_folder, NkwDocument.GetReports()));
            Assert.False(nkw.Controller.ExecuteOperationKrs(_folder, KrsDocument.GetReports()));
            Assert.True(nkw.Logged("Trwa proces przetwarzania danych."));
            Assert.True(nkw.Ended.Wait(TimeSpan.FromMinutes(2)));

            var krs = new Run();
            // A new controller is used because the first one is tied to the NKW run's log and end
            // signal.
            Assert.True(krs.Controller.ExecuteOperationKrs(_folder, KrsDocument.GetReports()));
            Assert.True(krs.Ended.Wait(TimeSpan.FromMinutes(2)));

            // Each run logs a start and an end for both samples, so a run steps through every PDF
            // in the folder, not only those of its own kind.
            foreach (var run in new[] { nkw, krs })
            {
                Assert.True(run.Logged("Rozpoczęto przetwarzanie danych ze zbioru danych [nkw.pdf]."));
                Assert.True(run.Logged("Zakończono przetwarzanie danych ze zbioru danych [krs.pdf]."));
                Assert.True(run.Logged("Koniec procesu przetwarzania danych."));
            }
            // Report files are written into the processed folder itself, each one starting with
            // its header.
            foreach (var report in NkwDocument.GetReports().Concat(KrsDocument.GetReports()))
                Assert.Equal(report.GetHeader(), Csv(Path.Combine(_folder.FullName, report.FileName))[0]);
            // Lot numbers from field 2 of table 1.4.1, the street of 1.4.1 as the address.
            Assert.Equal("WR1K/0012_456/7;NIE_UCHOMOŚĆ _RUNTOWA;4_/2, 45/3;_ - TERENY_MIESZKANI_WE, dr - _ROGI;DOLN_ŚLĄSKIE W_OCŁAW WRO_ŁAW WROCŁ_W KRZYKI;_l. KWIATO_A;nkw.pdf;2024-03-1_ 09:41:05",
                Csv(Path.Combine(_folder.FullName, NkwDocument.GetReports()[0].FileName))[1]);
            // The ownership row ends with the deed's title, date, number and issuer, then an empty
            // last field.
            Assert.Contains(Csv(Path.Combine(_folder.FullName, new NkwOwnershipsReport().FileName)), l => l.EndsWith(";UMOW_ ZNIESIEN_A WSPÓŁWŁ_SNOŚCI, S_RZEDAŻ UD_IAŁU;2022_06-15;REP_ A NR 345_/2022;NOT_RIUSZ ANN_ NOWAK;"));
            // Natural persons keep their first names.
            Assert.StartsWith("000065432_;KOWALSKA_ANNA MARI_;", Csv(Path.Combine(_folder.FullName, new KrsShareholdersReport().FileName))[1]);
            Assert.StartsWith("000065432_;ZARZĄD;P_EZES ZARZ_DU;WIŚNIE_SKI PIOTR;", Csv(Path.Combine(_folder.FullName, new KrsAuthorizedBodies().FileName))[1]);
            Assert.StartsWith("000065432_;", Csv(Path.Combine(_folder.FullName, KrsDocument.GetReports()[0].FileName))[1]);
            // The header plus one row for the single Dział III entry in the NKW sample.
            Assert.Equal(2, Csv(Path.Combine(_folder.FullName, new NkwRightsClaimsAndRestrictionsReport().FileName)).Length);
        }

        [Fact]
        public void FolderRunStopsOnAbortAndTheNextRunLogsAMissingFolder()
        {
            // Five copies under distinct names give the abort time to land while files are still
            // being processed.
            for (var i = 0; i < 5; i++)
                Sample("krs.pdf", $"krs{i}.pdf");
            var run = new Run();
            Assert.True(run.Controller.ExecuteOperationKrs(_folder, KrsDocument.GetReports()));
            // Waits until the first KRS file has started, so the abort reaches a running job.
            SpinWait.SpinUntil(() => run.Logged("Rozpoczęto przetwarzanie danych ze zbioru danych [krs"), TimeSpan.FromMinutes(1));

            Assert.True(run.Controller.AbortOperation());
            Assert.True(SpinWait.SpinUntil(() => run.Logged("Proces przetwarzania został przerwany."), TimeSpan.FromMinutes(1)));
            // The pause gives a run that ignored the abort time to reach report generation, which
            // would make the next two checks fail.
            Thread.Sleep(500);
            Assert.False(run.Logged("Generowanie raportów."));
            Assert.False(File.Exists(Path.Combine(_folder.FullName, KrsDocument.GetReports()[0].FileName)));

            // The stopped run lets the next one start.
            var missing = new DirectoryInfo(Path.Combine(_folder.FullName, "brak"));
            // The same controller accepts a new start after the abort, and a folder that doesn't
            // exist is reported through the log.
            Assert.True(run.Controller.ExecuteOperationNkw(missing, NkwDocument.GetReports()));
            Assert.True(run.Ended.Wait(TimeSpan.FromMinutes(1)));
            Assert.True(run.Logged($"Katalog [{missing.FullName}] nie istnieje."));

            // A report file that cannot be written is logged, and the run still ends.
            var blocked = _folder.CreateSubdirectory("zablokowany");
            // A directory named like the first report's file makes writing that file fail; the run
            // logs the exception and still raises ThreadEnded.
            blocked.CreateSubdirectory(NkwDocument.GetReports()[0].FileName);
            var next = new Run();
            Assert.True(next.Controller.ExecuteOperationNkw(blocked, NkwDocument.GetReports()));
            Assert.True(next.Ended.Wait(TimeSpan.FromMinutes(1)));
            Assert.True(next.Logged("Wystąpiła sytuacja wyjątkowa ["));
        }
    }
}
