using MivoVo.Application.Controllers;
using MivoVo.Common.Interfaces;
using MivoVo.Database;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace MivoVo.Tests.Application
{
    /// <summary>
    /// The main window's jobs (import, delete, open tabs kept) through DataRepositoryController on
    /// a project store of its own.
    /// </summary>
    public class DataRepositoryControllerTests
    {
        private class MainWindow : IInfo, IProgressBar, MivoVo.Common.Interfaces.ILog, IObjectListView
        {
            public readonly List<string> Lines = new List<string>();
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
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            return Path.Combine(root.FullName, "tests", "Data", name);
        }

        private static string NewProject(string name)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projekty", name + ".sqlite");
            if (File.Exists(path))
                File.Delete(path);
            return name;
        }

        /// <summary>
        /// SetPanels with two new WinForms panels (the test project has no System.Windows.Forms
        /// reference, so the panels are made by name).
        /// </summary>
        private static void SetPanels(DataRepositoryController controller)
        {
            var panel = Type.GetType("System.Windows.Forms.Panel, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            typeof(DataRepositoryController).GetMethod("SetPanels").Invoke(controller, new[] { Activator.CreateInstance(panel), Activator.CreateInstance(panel) });
        }

        private static string Scalar(string project, string sql)
        {
            using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                return context.ExecuteQuery(sql).Rows[0][0].ToString();
        }

        [Fact]
        public void ImportListsRegisterDocumentsAndSkipsOtherFilesAndOlderCopies()
        {
            var window = new MainWindow();
            using (var controller = new DataRepositoryController(NewProject("app-import")))
            {
                controller.ProcessFiles(new[] { Sample("krs.pdf"), Sample("nkw.pdf"), Sample("msig.pdf"), Sample("other.pdf"), Sample("other.txt") }, window, window, window);

                var documents = controller.GetDocuments().ToList().OrderBy(d => d.DocumentType).ToList();
                Assert.Equal(new[] { "KRS", "KW", "MSiG" }, documents.Select(d => d.DocumentType));
                Assert.All(documents, d => Assert.False(string.IsNullOrWhiteSpace(d.DocumentNumber)));
                Assert.Equal(2, window.Lines.Count(l => l.Contains("nierozpoznany typ dokumentu")));
                Assert.True(window.Refreshes >= 3);

                // The same copy again has the stored date: it is skipped.
                controller.ProcessFiles(new[] { Sample("krs.pdf") }, window, window, window);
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
                Assert.NotEqual("0", Scalar(project, "SELECT COUNT(*) FROM KrsAttributeValueItems"));
                window.Refreshes = 0;

                controller.DeleteDocument(controller.GetDocuments().Single(), window, window);

                Assert.Empty(controller.GetDocuments().ToList());
                Assert.Equal(1, window.Refreshes);
                Assert.Equal("0", Scalar(project, "SELECT COUNT(*) FROM KrsAttributeValueItems"));
            }
        }

        [Fact]
        public void OpenTabsAreSavedAndRestoredForTheSameProject()
        {
            var project = NewProject("app-tabs");
            string saved;
            using (var controller = new DataRepositoryController(project))
            {
                SetPanels(controller);
                controller.LoadControlInfosState();
                controller.InitBusinessControl("KRS", "0000012345");
                controller.InitBusinessControl("Entity", "Spółka");
                controller.SaveControlInfosState();
                using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                    saved = context.GetParameterValue("przybornik");
            }
            Assert.Contains("0000012345", saved);

            using (var controller = new DataRepositoryController(project))
            {
                SetPanels(controller);
                controller.LoadControlInfosState();
                controller.SaveControlInfosState();
                using (var context = DatabaseContext.GetDatabaseContext(project, false, false))
                    Assert.Equal(saved, context.GetParameterValue("przybornik"));
            }
        }
    }
}
