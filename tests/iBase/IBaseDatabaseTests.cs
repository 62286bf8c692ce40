/*
 * Tests logon and export into an iBase database. A per-test temp folder holds a security file
 * whose user and password pair the ApplicationManager checks on logon. One test builds a database
 * directly through DatabaseContext and checks its tables with raw SQLite queries. Another imports
 * sample PDFs through DataRepositoryController and exports them with the location and password the
 * manager provides after logon and CreateDatabase. xUnit builds a new instance per test, so the
 * folder and manager are never shared. Dispose releases the manager, clears SQLite pools and
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using MivoVo.Application.Controllers;
using MivoVo.Common.Interfaces;
using MivoVo.iBase.Common.Models;
using MivoVo.iBase.Database;
using Xunit;

namespace MivoVo.Tests.iBase
{
    public class IBaseDatabaseTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a new folder named with a GUID. It holds the security file and
        /// the copied samples, and Dispose deletes it.
        /// </summary>
        private readonly DirectoryInfo _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "iBase_" + Guid.NewGuid().ToString("N")));
        private readonly ApplicationManager _applicationManager = new ApplicationManager();

        /// <summary>
        /// Plays the main window for all four UI interfaces the controller needs. Only errors
        /// (prefixed ERROR) and info messages are recorded in Lines for the tests to assert on, and
        /// every other call does nothing.
        /// </summary>
        private class MainWindow : IInfo, IProgressBar, MivoVo.Common.Interfaces.ILog, IObjectListView
        {
            public readonly List<string> Lines = new List<string>();
            public void ShowError(string message) => Lines.Add("ERROR " + message);
            public void ShowInfo(string info) => Lines.Add(info);
            public void HideInfo() { }
            public void ShowProgressBar(int maximum) { }
            public void SetProgressBarValue(string message, int value) { }
            public void HideProgressBar() { }
            public void Log(string message) { }
            public void RefreshObjectListView() { }
        }

        /// <summary>
        /// Finds the solution root the same way the host fixture does and returns the sample's path
        /// under tests/Data. It does not check that the file exists.
        /// </summary>
        private static string Sample(string name)
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            return Path.Combine(root.FullName, "tests", "Data", name);
        }

        public IBaseDatabaseTests()
        {
            // jak w programie: kontekst bazy repozytorium (konfiguracja SQLite) działa przed eksportem
            DbConfiguration.SetConfiguration(new MivoVo.Database.SQLiteConfiguration());

            // The security file holds one user=password line. The logon test shows that exactly
            // this pair is accepted and a different password is not.
            var securityFile = Path.Combine(_folder.FullName, "iBase.ids");
            File.WriteAllText(securityFile, "analityk=tajne\n");
            _applicationManager.SecurityFile = new FileInfo(securityFile);
        }

        [Fact]
        public void LogonChecksSecurityFile()
        {
            // A wrong password returns false and leaves the manager logged off. The right pair
            // from the security file then succeeds.
            Assert.False(_applicationManager.Logon("analityk", "złe"));
            Assert.False(_applicationManager.IsLoggedOn);
            Assert.True(_applicationManager.Logon("analityk", "tajne"));
        }

        [Fact]
        public void ExportWritesModelMetadataSequencesAndRelations()
        {
            // Logon comes before CreateDatabase, which supplies the location and password that the
            // context opens.
            _applicationManager.Logon("analityk", "tajne");
            _applicationManager.CreateDatabase("Eksport");
            var location = _applicationManager.GetDatabaseLocation();

            using (var context = DatabaseContext.GetDatabaseContext("analityk", location, _applicationManager.GetDatabasePassword()))
            {
                context.Configuration.AutoDetectChangesEnabled = false;
                // CreateIfNotExists returning true shows the database was new. Sequence tables and
                // metadata are added next, before any object is created.
                Assert.True(context.Database.CreateIfNotExists());
                context.AddSequenceTables();
                context.RegisterMetadata();

                var legalEntity = context.CreateObject<LegalEntity>();
                legalEntity.EntityName = "Firma";
                var krsNumber = context.CreateObject<KrsNumber>();
                krsNumber.Number = "0000012345";
                var relation = context.CreateObject<RelationFromLegalEntityToKrsNumber>();
                // The relation is only registered here, by its own id and the ids of its two ends.
                // Its rows are written later by InsertRegisteredRelations, after SaveChanges.
                context.RegisterRelation<LegalEntity, RelationFromLegalEntityToKrsNumber, KrsNumber>(legalEntity.Id, relation.Id, krsNumber.Id);
                context.SaveChanges();

                context.InsertRegisteredRelations();
                // With one entity saved as POD1, the Podmiot sequence checked below holds 2.
                context.UpdateSequenceTables();
                Assert.Equal("POD1", legalEntity.Id);
            }

            // Opens the exported file with a plain SQLite connection after the context has been
            // disposed, to check what was actually written.
            using (var connection = new SQLiteConnection("Data Source=" + location))
            {
                connection.Open();
                Func<string, object> scalar = sql => new SQLiteCommand(sql, connection).ExecuteScalar();
                Assert.Equal("Firma", scalar("SELECT Nazwa_podmiotu FROM Podmiot WHERE Unique_ID='POD1'"));
                Assert.Equal(2L, scalar("SELECT NextId FROM _Podmiot_NextID"));
                // The registered relation has two link ends, one for each linked object.
                Assert.Equal(2L, scalar("SELECT COUNT(*) FROM _LinkEnd WHERE Link_ID='R011'"));
                Assert.Equal(34L, scalar("SELECT COUNT(*) FROM _DataTable"));
                Assert.Equal(1L, scalar("SELECT COUNT(*) FROM _DataStore"));
                Assert.True((long)scalar("SELECT COUNT(*) FROM _LabelPart") > 0);
                Assert.True((long)scalar("SELECT NextID FROM _NextID") > 34);
                // The export also creates the primary-key index on the Podmiot table.
                Assert.Equal(1L, scalar("SELECT COUNT(*) FROM sqlite_master WHERE type='index' AND name='Podmiot_PK_Podmiot'"));
            }
        }

        /// <summary>
        /// Eksport z głównego okna: próbki zaimportowane do projektu, potem ExportToIBase z parametrami,
        /// które CreateIBaseDatabase zwraca po zalogowaniu i podaniu nazwy bazy.
        /// </summary>
        [Fact]
        public void ExportOfImportedSamplesFillsCreatedDatabase()
        {
            var window = new MainWindow();
            // Copies the three samples into the temp folder so that ProcessFiles reads only these
            // PDFs.
            foreach (var name in new[] { "krs.pdf", "nkw.pdf", "msig.pdf" })
                File.Copy(Sample(name), Path.Combine(_folder.FullName, name));
            var projectFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projekty", "ibase-export.sqlite");
            // A project file left over from an earlier run is removed so the import starts from an
            // empty project.
            if (File.Exists(projectFile))
                File.Delete(projectFile);

            using (var controller = new DataRepositoryController("ibase-export"))
            {
                // The same window object serves as the info, progress and log sink, so every
                // recorded message lands in Lines.
                controller.ProcessFiles(Directory.GetFiles(_folder.FullName, "*.pdf"), window, window, window);

                Assert.True(_applicationManager.Logon("analityk", "tajne"));
                _applicationManager.CreateDatabase("Eksport");
                // The export runs inside the using block, and the controller is disposed before
                // the database is read below.
                controller.ExportToIBase(new DataRepositoryController.ExportToIBaseParameters
                {
                    UserName = "analityk",
                    DatabasePassword = _applicationManager.GetDatabasePassword(),
                    DatabaseLocation = _applicationManager.GetDatabaseLocation()
                }, window);
            }

            // No error may be reported, and the info lines must name each exported document
            // together with its counter and announce the sequence update.
            Assert.DoesNotContain(window.Lines, l => l.StartsWith("ERROR"));
            Assert.Contains("Eksport dokumentu KRS 0000654321 (1/1)", window.Lines);
            Assert.Contains("Eksport księgi wieczystej WR1K/00123456/7 (1/1)", window.Lines);
            Assert.Contains("Aktualizacja sekwencji", window.Lines);

            using (var connection = new SQLiteConnection("Data Source=" + _applicationManager.GetDatabaseLocation()))
            {
                connection.Open();
                Func<string, object> scalar = sql => new SQLiteCommand(sql, connection).ExecuteScalar();
                Assert.Equal("0000654321", scalar("SELECT Numer_KRS FROM Podmiot WHERE Numer_NIP='8971234567'"));
                Assert.Equal(1L, scalar("SELECT COUNT(*) FROM Numer_NIP"));
                Assert.Equal(1L, scalar("SELECT COUNT(*) FROM Podmiot WHERE Nazwa_podmiotu='KOWALSKA ANNA MARIA' AND Numer_PESEL='85010112345'"));
                Assert.Equal("KRS0000654321", scalar("SELECT Numer_KRS FROM KRS_Dokument"));
                Assert.Equal(2L, scalar("SELECT COUNT(*) FROM KRS_dokument_zmiany"));
                Assert.Equal(8L, scalar("SELECT COUNT(*) FROM Krs_Udzial"));
                // The shareholders' share sizes (KOWALSKA's 60 and BETA's 40); the bodies' rows have none.
                Assert.Equal("60 UDZIAŁÓW O ŁĄCZNEJ WARTOŚCI 3 000,00 ZŁ", scalar("SELECT MAX(Wielkosc_udzialu) FROM Krs_Udzial"));
                Assert.Equal("WR1K/00123456/7", scalar("SELECT Numer_ksiegi FROM KW_Ksiega_wieczysta"));
                Assert.Equal(4L, scalar("SELECT COUNT(*) FROM KW_dokument_zmiany"));
                Assert.Equal(2L, scalar("SELECT COUNT(*) FROM Notariusz"));
                Assert.Equal(4L, scalar("SELECT COUNT(*) FROM KW_Udzial WHERE Numer_ksiegi='WR1K/00123456/7'"));
                // każde powiązanie ma oba końce; sekwencje są za ostatnim identyfikatorem
                Assert.Equal(0L, scalar("SELECT COUNT(*) % 2 FROM _LinkEnd"));
                // dwa akty jednego notariusza: księga i notariusz mają jedno powiązanie, z końcami
                Assert.Equal(2L, scalar("SELECT COUNT(*) FROM KW_rel_ksiega_wieczysta_notariusz"));
                // No row of the book-to-notary relation table lacks a matching Link_ID in
                // _LinkEnd.
                Assert.Equal(0L, scalar("SELECT COUNT(*) FROM KW_rel_ksiega_wieczysta_notariusz WHERE Unique_ID NOT IN (SELECT Link_ID FROM _LinkEnd)"));
                Assert.True((long)scalar("SELECT COUNT(*) FROM _LinkEnd WHERE Link_Type_ID=(SELECT Table_ID FROM _DataTable WHERE PhysicalName='KW_rel_udzial_podmiot')") > 0);
                // The Podmiot sequence sits one past the row count. For example, 3 rows give
                // NextId 4, just as 1 row gave 2 in the direct export test.
                Assert.Equal((long)scalar("SELECT COUNT(*) FROM Podmiot") + 1, scalar("SELECT NextId FROM _Podmiot_NextID"));
            }
        }

        public void Dispose()
        {
            // The manager is disposed and the pools cleared before the folder is deleted, so no
            // open connection keeps a file in use.
            _applicationManager.Dispose();
            SQLiteConnection.ClearAllPools();
            _folder.Delete(true);
        }
    }
}
