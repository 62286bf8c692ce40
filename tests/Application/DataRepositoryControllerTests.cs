/*
 * Tests of DataRepositoryController, each on a project store it starts empty. NewProject deletes
 * any leftover file for the name and ImportSamples feeds three sample documents, which are found
 * by walking up to the folder holding MivoVo.sln. A MainWindow double takes the controller's
 * window roles, records error and log lines and counts list refreshes for the asserts. The
 * controls keep their parts private, so Part reads designer fields and Run calls non-public
 * handlers through reflection. Tests that work a tab call EnsureActiveTab, AddControlInfo and
 * SetActiveControlInfo in that order first.
 */
using BrightIdeasSoftware;
using MivoVo.Application.Controllers;
using MivoVo.Application.Controls;
using MivoVo.Application.Infos;
using MivoVo.Common.Infos;
using MivoVo.Common.Models;
using MivoVo.Common.Interfaces;
using MivoVo.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MivoVo.Tests.Application
{
    /// <summary>
    /// The main window's jobs (import, delete, query results export, open tabs kept) through DataRepositoryController on
    /// a project store of its own.
    /// </summary>
    public class DataRepositoryControllerTests
    {
        /// <summary>
        /// One object implements every window interface, so the same instance is passed for each
        /// window argument of ProcessFiles and DeleteDocument.
        /// </summary>
        internal class MainWindow : IInfo, IProgressBar, MivoVo.Common.Interfaces.ILog, IObjectListView
        {
            /// <summary>
            /// Errors go into the same list as log lines, prefixed "ERROR ", so asserting the list
            /// is empty checks for both at once.
            /// </summary>
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Counts RefreshObjectListView calls; the delete test resets it to 0 and then expects
            /// exactly one refresh.
            /// </summary>
            public int Refreshes;
            public void ShowError(string message) => Lines.Add("ERROR " + message);
            public void ShowInfo(string info) { }
            public void HideInfo() { }
            public void ShowProgressBar(int maximum) { }
            public void SetProgressBarValue(string message, int value) { }
            public void HideProgressBar() { }
            public void Log(string message) => Lines.Add(message);
            public void RefreshObjectListView() => Refreshes++;
        }

        private static string Sample(string name)
        {
            // Climbs parent folders from the run folder until one holds MivoVo.sln, then resolves
            // the name under its tests/Data folder.
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            return Path.Combine(root.FullName, "tests", "Data", name);
        }

        private static string NewProject(string name)
        {
            // Deleting the store file gives each test an empty project; only the name is returned,
            // since the controller and DatabaseContext take the project name, not the path.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projekty", name + ".sqlite");
            if (File.Exists(path))
                File.Delete(path);
            return name;
        }

        /// <summary>
        /// SetPanels with the main window's action panel (returned) and toolbox panel.
        /// </summary>
        private static Panel SetPanels(DataRepositoryController controller)
        {
            // The action panel is returned because tests look for opened controls in it or place
            // it on a form; the toolbox panel is never inspected.
            var actionPanel = new Panel();
            controller.SetPanels(actionPanel, new Panel());
            return actionPanel;
        }

        /// <summary>
        /// A control's designer field (the controls keep their parts private).
        /// </summary>
        private static T Part<T>(object control, string name)
        {
            // Walks the base types because GetField with NonPublic and Instance does not return
            // private fields declared on a base class.
            for (var type = control.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(control);
            }
            // Reached only when no type in the chain declares the field.
            throw new MissingFieldException(name);
        }

        private static void Run(object control, string method, params object[] args)
        {
            // Only non-public instance methods are looked up; an exception thrown inside the
            // handler arrives wrapped in a TargetInvocationException.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, args);
        }

        private static DataRepositoryController ImportSamples(string project)
        {
            var window = new MainWindow();
            var controller = new DataRepositoryController(NewProject(project));
            // Imports the KRS, KW and MSiG samples; the caller owns and disposes the returned
            // controller.
            controller.ProcessFiles(new[] { Sample("krs.pdf"), Sample("nkw.pdf"), Sample("msig.pdf") }, window, window, window);
            return controller;
        }

        private static string Scalar(string project, string sql)
        {
            // Returns the first cell of the first row as text, so counts are compared with strings
            // such as "0".
            using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                return context.ExecuteQuery(sql).Rows[0][0].ToString();
        }

        [Fact]
        public void ImportListsRegisterDocumentsAndSkipsOtherFilesAndOlderCopies()
        {
            var window = new MainWindow();
            using (var controller = new DataRepositoryController(NewProject("app-import")))
            {
                // Two of the five files are of no known type, which the test expects as two
                // "nierozpoznany typ dokumentu" lines.
                controller.ProcessFiles(new[] { Sample("krs.pdf"), Sample("nkw.pdf"), Sample("msig.pdf"), Sample("other.pdf"), Sample("other.txt") }, window, window, window);

                // Sorting by type makes the assertion independent of the order in which documents
                // were stored.
                var documents = controller.GetDocuments().ToList().OrderBy(d => d.DocumentType).ToList();
                Assert.Equal(new[] { "KRS", "KW", "MSiG" }, documents.Select(d => d.DocumentType));
                Assert.All(documents, d => Assert.False(string.IsNullOrWhiteSpace(d.DocumentNumber)));
                Assert.Equal(2, window.Lines.Count(l => l.Contains("nierozpoznany typ dokumentu")));
                // At least three, one per stored document; the bound leaves room for further
                // refreshes.
                Assert.True(window.Refreshes >= 3);

                // The same copy again has the stored date: it is skipped.
                controller.ProcessFiles(new[] { Sample("krs.pdf") }, window, window, window);
                // The two leading spaces belong to the logged line, and Contains needs the exact
                // string.
                Assert.Contains("  Pominięcie procesowanie pliku z uwagi na datę dokumentu", window.Lines);
            }
        }

        [Fact]
        public void ImportOfNewerCopyReplacesStoredDocument()
        {
            var window = new MainWindow();
            var project = NewProject("app-replace");
            using (var controller = new DataRepositoryController(project))
            {
                controller.ProcessFiles(new[] { Sample("krs.pdf") }, window, window, window);
                // Moving the stored date back to 2000-01-01 makes the same file count as a newer
                // copy on the next import.
                using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                    context.ExecuteQuery("UPDATE DocumentItems SET DocumentDate = @date", "date", new DateTime(2000, 1, 1));

                controller.ProcessFiles(new[] { Sample("krs.pdf") }, window, window, window);

                Assert.Contains("  Nadpisanie zawartości dokumentu", window.Lines);
                Assert.True(controller.GetDocuments().ToList().Single().DocumentDate > new DateTime(2000, 1, 1));
            }
        }

        [Fact]
        public void DeleteRemovesDocumentWithItsRows()
        {
            var window = new MainWindow();
            var project = NewProject("app-delete");
            using (var controller = new DataRepositoryController(project))
            {
                controller.ProcessFiles(new[] { Sample("krs.pdf") }, window, window, window);
                // Child rows are checked to exist first, so the zero after the delete shows they
                // were removed, not that none were ever written.
                Assert.NotEqual("0", Scalar(project, "SELECT COUNT(*) FROM KrsAttributeValueItems"));
                window.Refreshes = 0;

                // Exactly one document is stored here, so Single holds.
                controller.DeleteDocument(controller.GetDocuments().Single(), window, window);

                Assert.Empty(controller.GetDocuments().ToList());
                Assert.Equal(1, window.Refreshes);
                Assert.Equal("0", Scalar(project, "SELECT COUNT(*) FROM KrsAttributeValueItems"));
            }
        }

        [Fact]
        public void SearchListsEntitiesAndNumbersOfTheSamplesAndKeepsItsMenus()
        {
            // The control keeps its menus under the user's key: start from no stored choice, put back what was there.
            var names = new[] { "tsmiMSiG", "Nazwy podmiotów" };
            // Holds each value found before the test, or null when it was absent, for the finally
            // block to put back.
            Dictionary<string, object> kept;
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\MivoVo\\SearchControl"))
            {
                // GetValue returns null for a missing value, which later means delete rather than
                // restore.
                kept = names.ToDictionary(n => n, n => key.GetValue(n));
                foreach (var name in names)
                    key.DeleteValue(name, false);
            }
            using (var controller = ImportSamples("app-search"))
            using (var form = new Form())
            {
                var actionPanel = SetPanels(controller);
                form.Controls.Add(actionPanel);
                var search = new SearchControl(controller, actionPanel);
                search.ShowControl();
                form.Show();
                var results = Part<ObjectListView>(search, "olvResults");
                // Sets the phrase, runs the private search handler and reads the list view, so
                // each call reflects the filters in force at that moment.
                Func<string, List<SearchResultItem>> find = phrase =>
                {
                    Part<TextBox>(search, "txtSearch").Text = phrase;
                    Run(search, "DoSearchAction");
                    return results.Objects.Cast<SearchResultItem>().ToList();
                };
                try
                {
                    // The entity is named in the KRS and the KW sample; the NIP only inside KRS's "REGON: ..., NIP: ...".
                    Assert.Equal(new[] { "KRS 0000654321", "KW WR1K/00123456/7" }, find("ZIELONY MOST").Select(r => r.ObjectDetails));
                    Assert.Equal("Numer NIP|KRS 0000654321", string.Join(";", find("8971234567").Select(r => r.ObjectType + "|" + r.ObjectDetails)));
                    // Three of the results for "0000" belong to the single MSiG document, whose
                    // details read "MSIG (7012) 52/2024".
                    Assert.Equal(3, find("0000").Count(r => r.ObjectDetails == "MSIG (7012) 52/2024"));

                    // The MSiG filter off: kept in the registry and the search runs again without it.
                    Part<ToolStripMenuItem>(search, "tsmiMSiG").PerformClick();
                    // The choice is stored as the text "false".
                    Assert.Equal("false", MivoVo.Utils.Registry.GetUserParameterValue("SearchControl", "tsmiMSiG"));
                    Assert.DoesNotContain(results.Objects.Cast<SearchResultItem>(), r => r.ObjectDetails.StartsWith("MSIG"));

                    // A search name off: kept too; the names' results go.
                    search.SelectedObjectNames["Nazwy podmiotów"].Checked = false;
                    Assert.Equal("false", MivoVo.Utils.Registry.GetUserParameterValue("SearchControl", "Nazwy podmiotów"));
                    Assert.Empty(find("ZIELONY MOST"));

                    // An empty phrase is searched like any other: it matches every document and number.
                    var all = find("");
                    Assert.Contains(all, r => r.ObjectType == "Odpis KRS");
                    Assert.Contains(all, r => r.ObjectType == "Numer PESEL");
                }
                finally
                {
                    // Computed while the key is open and used after it closes; the subkey is
                    // removed only when it holds no other values or subkeys, so other stored
                    // choices survive.
                    bool empty;
                    using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\MivoVo\\SearchControl"))
                    {
                        foreach (var value in kept)
                            if (value.Value == null) key.DeleteValue(value.Key, false); else key.SetValue(value.Key, value.Value);
                        empty = key.ValueCount == 0 && key.SubKeyCount == 0;
                    }
                    if (empty)
                        Microsoft.Win32.Registry.CurrentUser.DeleteSubKey("Software\\MivoVo\\SearchControl", false);
                }
            }
        }

        [Fact]
        public void SearchResultOpensTheBusinessControlThatListsWhatNamesIt()
        {
            using (var controller = ImportSamples("app-objects"))
            {
                var actionPanel = SetPanels(controller);
                // Searches with every search name and all three document types, then takes the
                // first result's REGON action.
                var result = controller.DoSearch("021234567", SearchInfo.SearchInfos.Select(i => i.SearchName).ToArray(), new List<string> { "KRS", "KW", "MSiG" }).First();
                var action = ActionInfo.GetActionInfos(result.GetActionsString()).First(a => a.ObjectName == "REGON");

                controller.ShowBusinessControl(action.ObjectName, action.Id);

                // Showing the business control places exactly one REGON control in the action
                // panel.
                var control = actionPanel.Controls.OfType<REGON>().Single();
                // The list view is bound to a DataTable whose "Dokument" and "Nazwa podmiotu"
                // columns are read.
                var rows = ((DataTable)Part<DataListView>(control, "dlvEntities").DataSource).Rows.Cast<DataRow>();
                Assert.Equal(new[] { "KRS 0000654321", "KW WR1K/00123456/7" }, rows.Select(r => r["Dokument"]));
                Assert.All(rows, r => Assert.Equal("ZIELONY MOST SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ", r["Nazwa podmiotu"]));
            }
        }

        [Fact]
        public void PredefinedQueryAsksForItsParametersShowsRowsAndLooksUpEntryBases()
        {
            using (var controller = ImportSamples("app-queries"))
            {
                var actionPanel = SetPanels(controller);
                var info = controller.GetPredefinedQueriesInfo().Single(q => q.QueryName == "Wpisy dokumentu KRS lub KW");
                var query = new PredefinedQueryControl(info, controller, actionPanel);
                // Order matters: a tab must exist before the control is added to it and made
                // active.
                controller.EnsureActiveTab();
                controller.AddControlInfo(query);
                controller.SetActiveControlInfo(query);

                var boxes = Part<Panel>(query, "pParameters").Controls.OfType<TextBox>().ToList();
                // The query has two parameters; only the first is filled, the second is left
                // empty.
                Assert.Equal(2, boxes.Count);
                boxes[0].Text = "WR1K";
                // The click handler is called with null sender and arguments.
                Run(query, "cmdExecute_Click", null, null);

                var rows = ((DataTable)Part<DataListView>(query, "dlvResults").DataSource).Rows.Cast<DataRow>().ToList();
                Assert.Contains(rows, r => "KOWALSKI".Equals(r["Wartość"]));
                Assert.All(rows, r => Assert.Equal("WR1K/00123456/7", r["Numer dokumentu"]));

                // The tool-tip of an entry's basis asks dokumentWniosku with the row's dokumentPdf, as the control builds it.
                var dokumentPdf = ((Dictionary<string, string>)rows[0].ItemArray.Last())["dokumentPdf"];
                var basis = controller.DoQuery("dokumentPdf", "dokumentWniosku", string.Format("{0}/Podstawa%20wpisu/{1}>", dokumentPdf.Substring(0, dokumentPdf.Length - 1), 1).Replace("/document/", "/"), true);
                // The fourth column of the basis rows holds the text of the basis.
                Assert.Contains(basis.Rows.Cast<DataRow>(), r => "UMOWA SPRZEDAŻY".Equals(r[3]));
            }

            // Query, search and report files with LF line ends read as ones with CRLF.
            var lf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // A query file: name and output table split by "|" on the first line, then its
            // parameter line, then the SQL.
            File.WriteAllText(lf, "Nazwa|Tabela\nParametr\nSELECT 1");
            var lfInfo = new PredefinedQueryInfo(new FileInfo(lf));
            Assert.Equal(new[] { "Nazwa", "Tabela", "Parametr" }, new[] { lfInfo.QueryName, lfInfo.OutputTable }.Concat(lfInfo.Parameters));
            File.Delete(lf);
            lf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // A search or report file: the name line, then SQL lines that the test expects joined
            // with one space.
            File.WriteAllText(lf, "Nazwa\nSELECT 1\nFROM Tabela");
            var lfSearch = new SearchInfo(new FileInfo(lf));
            var lfReport = new ReportInfo(new FileInfo(lf));
            Assert.Equal(new[] { "Nazwa", "SELECT 1 FROM Tabela", "Nazwa", "SELECT 1 FROM Tabela" }, new[] { lfSearch.SearchName, lfSearch.QueryString, lfReport.ReportName, lfReport.ReportQuery });
            File.Delete(lf);
        }

        [Fact]
        public void PredefinedQueryResultsExportToCsvPdfAndMdbMaskedAsTheReports()
        {
            // A unique folder per run, removed with its contents at the end.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MivoVoQueryExport", Guid.NewGuid().ToString("N")));
            using (var controller = ImportSamples("app-query-export"))
            {
                var window = new MainWindow();
                var query = new PredefinedQueryControl(controller.GetPredefinedQueriesInfo().Single(q => q.QueryName == "Wpisy dokumentu KRS lub KW"), controller, SetPanels(controller));
                controller.EnsureActiveTab();
                controller.AddControlInfo(query);
                controller.SetActiveControlInfo(query);
                Part<Panel>(query, "pParameters").Controls.OfType<TextBox>().First().Text = "WR1K";
                Run(query, "cmdExecute_Click", null, null);
                var results = (DataTable)Part<DataListView>(query, "dlvResults").DataSource;
                var csv = Path.Combine(folder.FullName, "wyniki.csv");
                var pdf = Path.Combine(folder.FullName, "wyniki.pdf");
                var mdb = Path.Combine(folder.FullName, "wyniki.mdb");
                // A file already at the target path, which the Mdb export must replace before the
                // Jet read below can open it.
                File.WriteAllText(mdb, "stary plik");

                controller.ExportPredefinedQueryResultsToCsv(csv, query.ObjectName, results, window);
                controller.ExportPredefinedQueryResultsToPdf(pdf, query.ObjectName, results, window);
                controller.ExportPredefinedQueryResultsToMdb(mdb, query.ObjectName, results, window);

                // Every tenth character of a row masked while the licence refuses, the header as the grid names the columns.
                var header = "Numer dokumentu;Dział;Rubryka;Atrybut;Wartość;Podstawy wpisow;Podstawy wykreslen;Dokument PDF;dokumentPdf";
                // The tenth-character count runs on across the separators: the 10th character is
                // the "3" of the number and the 20th the "A" of the section name.
                var kowalski = "WR1K/0012_456/7;DZI_Ł II;2.2._;Nazwisko;KOWALSKI;_;;nkw.pdf;<doc/docu_ent/2>";
                var lines = File.ReadAllLines(csv, System.Text.Encoding.GetEncoding(1250));
                Assert.Equal(header, lines[0]);
                // One header line plus one line per result row.
                Assert.Equal(results.Rows.Count + 1, lines.Length);
                Assert.Contains(kowalski, lines);
                var text = MivoVo.Document.Pdf.Common.Helpers.GetTextFromPdfDocument(new FileInfo(pdf), System.Text.Encoding.UTF8);
                // The PDF holds the query name as a title line, then the header with spaces
                // between the cells.
                Assert.StartsWith("Wpisy dokumentu KRS lub KW\n" + header.Replace(';', ' ') + "\n", text);
                // An empty cell between two separators adds no text to the PDF, so ";;" collapses
                // to one space.
                Assert.Contains("\n" + kowalski.Replace(";;", ";").Replace(';', ' ') + "\n", text);
                // The Mdb is opened through JetConnection, and the test expects a table named
                // after the query whose columns and rows match the CSV, masking included.
                using (var connection = new JetEntityFrameworkProvider.JetConnection("Data Source=" + mdb))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT * FROM [Wpisy dokumentu KRS lub KW]";
                        var table = new DataTable();
                        table.Load(command.ExecuteReader());
                        Assert.Equal(header, string.Join(";", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                        Assert.Equal(lines.Skip(1), table.Rows.Cast<DataRow>().Select(r => string.Join(";", r.ItemArray)));
                    }
                }

                // Clone copies the schema without rows, so the CSV must hold only the header.
                controller.ExportPredefinedQueryResultsToCsv(csv, query.ObjectName, results.Clone(), window);
                Assert.Equal(new[] { header }, File.ReadAllLines(csv, System.Text.Encoding.GetEncoding(1250)));
                // None of the four exports logged a line or an error.
                Assert.Empty(window.Lines);
            }
            folder.Delete(true);
        }

        [Fact]
        public void OpenTabsAreSavedAndRestoredForTheSameProject()
        {
            var project = NewProject("app-tabs");
            string saved;
            using (var controller = new DataRepositoryController(project))
            {
                var actionPanel = SetPanels(controller);
                // Loaded before any tab is opened, as the window does on a fresh project.
                controller.LoadControlInfosState();
                controller.InitBusinessControl("KRS", "0000012345");
                // The first query with exactly one parameter, so Single finds its one box.
                var query = new PredefinedQueryControl(controller.GetPredefinedQueriesInfo().First(q => q.Parameters.Length == 1), controller, actionPanel);
                controller.AddControlInfo(query);
                controller.SetActiveControlInfo(query);
                Part<Panel>(query, "pParameters").Controls.OfType<TextBox>().Single().Text = "ALFA";
                controller.InitBusinessControl("Entity", "Spółka");
                controller.SaveControlInfosState();
                // The open tabs are saved in the project parameter "przybornik".
                using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                    saved = context.GetParameterValue("przybornik");
            }
            Assert.Contains("0000012345", saved);
            // The query's parameter value appears in the saved text after two "|" separators.
            Assert.Contains("||ALFA", saved);

            using (var controller = new DataRepositoryController(project))
            {
                SetPanels(controller);
                controller.LoadControlInfosState();
                // Loading into a new controller and saving again must reproduce the same text,
                // which shows that every tab and parameter was restored.
                controller.SaveControlInfosState();
                using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                    Assert.Equal(saved, context.GetParameterValue("przybornik"));
            }
        }
    }
}
