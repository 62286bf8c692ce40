/*
 * Serves one project's local database to the user interface. The constructor opens that database
 * and rebuilds it when its stored version differs from the template database. Most instance
 * methods then read or write through that one shared context. ProcessFiles imports PDF extracts
 * through a separately reset context locator. ExportToCsv, ExportToIBase and the predefined-query
 * exporters turn stored data into files or another database, each reporting progress and errors
 * through an IInfo. Static page and tooltip builders flatten KW, KRS and MSiG section trees into
 * rows filtered by a document index, and the tab methods depend on SetPanels having run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using MivoVo.Application.Controls;
using MivoVo.Application.Infos;
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models;
using MivoVo.Database;
using MivoVo.Document.Pdf;
using MivoVo.Document.Pdf.Common;
using MivoVo.iBase.Common;
using Newtonsoft.Json;
using System.Windows.Forms;
using MivoVo.Document.Nkw;
using MivoVo.Common.Reports;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Msg;
using MivoVo.Common.Models.Nkw;

namespace MivoVo.Application.Controllers
{
    public class DataRepositoryController : IAuthenticatedUser, IProject, IDisposable
    {
        /// <summary>
        /// The logger is named after the type declaring the static initializer, found by
        /// reflection, so its entries carry this class's full name.
        /// </summary>
        private static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Key of the parameter whose value the constructor compares between the template database
        /// and the project database; any difference makes the project database open a second time
        /// with different flags.
        /// </summary>
        private static String DatabaseVersion = "DatabaseVersion";

        /// <summary>
        /// Opened in the constructor and shared by the document list, searches, queries, CSV
        /// export, deletion and tab-state persistence; it lives until Dispose.
        /// </summary>
        private readonly DatabaseContext _databaseContext;
        /// <summary>
        /// Separate source of contexts used only by ProcessFiles, which calls Reset on it before
        /// every fiftieth file and reads Current for each file.
        /// </summary>
        private readonly DatabaseContextLocator _databaseContextLocator;
        private readonly String _projectName;

        /// <summary>
        /// Set by SetPanels; every method that renders, clears or activates tabs dereferences it,
        /// so those calls need SetPanels to have run with a non-null action panel.
        /// </summary>
        private ControlsContainer _controlsContainer = null;
        /// <summary>
        /// Panel handed to every business control and predefined-query control as its action area;
        /// it stays null until SetPanels receives a non-null panel.
        /// </summary>
        private System.Windows.Forms.Panel _actionPanel = null;

        /// <summary>
        /// Maps a business control type name to the class InitBusinessControl instantiates for it;
        /// filled by InitializeBusinessControls, and its keys are also passed to queries as the
        /// list of known object types.
        /// </summary>
        private readonly Dictionary<String, Type> _businessControls = new Dictionary<string, Type>();
        /// <summary>
        /// Open tabs with the most recently added first, because AddControlInfo inserts at the
        /// front; RenderControlInfos always receives the list in that order.
        /// </summary>
        private List<IControlInfo> _controlInfos = new List<IControlInfo>();

        /// <summary>
        /// Connection data gathered by CreateIBaseDatabase; ExportToIBase reads only UserName,
        /// DatabaseLocation and DatabasePassword from it.
        /// </summary>
        public class ExportToIBaseParameters
        {
            public FileInfo SecurityFile { get; set; }
            public String DatabaseName { get; set; }
            public String UserName { get; set; }
            public String UserPassword { get; set; }
            public String DatabasePassword { get; set; }
            public String DatabaseLocation { get; set; }
        }

        /// <summary>
        /// Optional window that owns the boxes shown by ShowError and ShowMessage; when it is null
        /// those boxes have no owner.
        /// </summary>
        public static Form ShowMessageOwner;

        /// <summary>
        /// Reads the version parameter from the template database and compares it with the project
        /// database's value. When they differ, the project context is disposed, and a full
        /// collection and finalizer wait is forced. The context is then opened again with the third
        /// flag set to true, as it was for the template. Any exception is only logged. A failed
        /// start therefore leaves the readonly context fields null, and later calls that use them
        /// fail.
        /// </summary>
        public DataRepositoryController(String projectName)
        {
            try
            {
                _projectName = projectName;
                // Forces a full collection and waits for pending finalizers before any database is
                // opened, so objects left from earlier contexts and waiting only for finalization
                // are processed first.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // The template context is used only for its version value and is disposed before
                // the project database is opened.
                var templateContext = DatabaseContext.GetDatabaseContext("_template", true, true);
                String templateVersion = templateContext.GetParameterValue(DatabaseVersion);
                templateContext.Dispose();

                _databaseContext = DatabaseContext.GetDatabaseContext(GetProjectName(), true, false);
                // Plain string equality, so any difference in the value reopens the project
                // database, not only a newer template value.
                if (!templateVersion.Equals(_databaseContext.GetParameterValue(DatabaseVersion)))
                {
                    _databaseContext.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    _databaseContext = DatabaseContext.GetDatabaseContext(GetProjectName(), true, true);
                }

                // Created last, for the same project name as the shared context, and used only by
                // the import in ProcessFiles.
                _databaseContextLocator = new DatabaseContextLocator(GetProjectName());
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Opens the iBase database described by the parameters and creates its model if it is
        /// missing. Copies this project's data into it with ExportToiBaseController, updates the
        /// sequence tables and saves everything in one SaveChanges at the end. Automatic change
        /// detection is switched off before any entity is added. Any failure is logged and shown
        /// through info, nothing is rethrown to the caller, and the progress message is hidden on
        /// every path.
        /// </summary>
        public void ExportToIBase(ExportToIBaseParameters parameters, IInfo info)
        {
            try
            {
                info.ShowInfo("Nawiązywanie połączenia z bazą danych");
                // Connects with the iBase user name, database location and database password; the
                // context is disposed when the using block ends, whether the export succeeded or
                // not.
                using (var databaseContext = iBase.Database.DatabaseContext.GetDatabaseContext(parameters.UserName, parameters.DatabaseLocation, parameters.DatabasePassword))
                {
                    databaseContext.Configuration.AutoDetectChangesEnabled = false;

                    info.ShowInfo("Tworzenie modelu bazy danych");
                    // Creating the database, adding the sequence tables and registering metadata
                    // all happen before any row is exported; the sequence update runs only after
                    // the export controller has finished.
                    databaseContext.Database.CreateIfNotExists();
                    databaseContext.AddSequenceTables();
                    databaseContext.RegisterMetadata();

                    info.ShowInfo("Eksport danych");
                    // The export controller receives the iBase context, this project's shared
                    // context and the progress sink, and does its work inside Execute.
                    var exportController = new ExportToiBaseController(databaseContext, _databaseContext, info);
                    exportController.Execute();

                    info.ShowInfo("Aktualizacja sekwencji");
                    databaseContext.UpdateSequenceTables();

                    info.ShowInfo("Aktualizacja bazy danych");
                    try
                    {
                        // Entity Framework validates entities before it sends commands, so a
                        // validation failure raised here means nothing from this call was written.
                        databaseContext.SaveChanges();
                    }
                    catch (DbEntityValidationException valEx)
                    {
                        // Each failing entity is logged as one block holding its full type name,
                        // empty when the entry is missing, followed by one line per validation
                        // message. The exception is then rethrown, and the outer handler shows its
                        // message.
                        if (valEx.EntityValidationErrors != null && valEx.EntityValidationErrors.Count() > 0)
                        {
                            foreach (var entValRes in valEx.EntityValidationErrors)
                            {
                                String entityTypeName = "";
                                var sbErrorsMessages = new StringBuilder();

                                if (entValRes.Entry != null && entValRes.Entry.Entity != null)
                                    entityTypeName = entValRes.Entry.Entity.GetType().FullName;

                                if (entValRes.ValidationErrors != null && entValRes.ValidationErrors.Count() > 0)
                                {
                                    foreach (var entValErr in entValRes.ValidationErrors)
                                        sbErrorsMessages.AppendLine(entValErr.ErrorMessage);
                                }

                                log.Error(String.Format("Błąd z zapisem obiektu typu: {0}\r\n{1}", entityTypeName, sbErrorsMessages));
                            }
                        }
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Wystąpił niespodziewany wyjątek", ex);
                info.ShowError(ex.Message);
            }
            finally
            {
                info.HideInfo();
            }
        }

        /// <summary>
        /// Leads the user through three dialogs: the security file, the iBase login and the new
        /// database name. It then creates that database and returns what ExportToIBase needs to
        /// connect. Cancelling any dialog, or choosing a file that no longer exists, returns null
        /// before anything is created. An OK on the login form without a successful log-on throws
        /// instead. The application manager is disposed on every path, after the password and
        /// location have been read from it.
        /// </summary>
        public ExportToIBaseParameters CreateIBaseDatabase(IInfo info)
        {
            using (var applicationManager = new iBase.Database.ApplicationManager())
            {
                // The manager's current security file is offered as the starting point of the
                // dialog, and the file the user chooses replaces it.
                var securityFile = PromptForSecurityFile(applicationManager.SecurityFile);
                if (securityFile == null || !securityFile.Exists)
                    return null;

                applicationManager.SecurityFile = securityFile;
                var iBaseLoginForm = new IBaseLoginForm(applicationManager);
                if (iBaseLoginForm.ShowDialog() != DialogResult.OK)
                    return null;

                if (!applicationManager.IsLoggedOn)
                    throw new Exception("Logowanie do systemu iBase nie powiodło się.\r\nNiewłaściwa nazwa użytkownika lub hasło.");

                var iBaseDatabaseNameForm = new IBaseDatabaseNameForm(applicationManager);
                if (iBaseDatabaseNameForm.ShowDialog() != DialogResult.OK)
                    return null;

                // Password and location are read after CreateDatabase; the returned object also
                // carries the user name and password typed into the login form.
                applicationManager.CreateDatabase(iBaseDatabaseNameForm.DatabaseName);
                var databasePassword = applicationManager.GetDatabasePassword();
                var databaseLocation = applicationManager.GetDatabaseLocation();

                return new ExportToIBaseParameters()
                {
                    SecurityFile = securityFile,
                    DatabaseName = iBaseDatabaseNameForm.DatabaseName,
                    UserName = iBaseLoginForm.UserName,
                    UserPassword = iBaseLoginForm.Password,
                    DatabasePassword = databasePassword,
                    DatabaseLocation = databaseLocation
                };
            }
        }

        /// <summary>
        /// Shows a single-file open dialog limited to .ids files and returns the chosen file. It
        /// returns null when the dialog is cancelled or the file has gone by the time it is
        /// checked. When the given file's folder exists the dialog opens there, and the name is
        /// prefilled only if the file itself still exists. A null argument just opens the dialog at
        /// its default folder.
        /// </summary>
        internal static FileInfo PromptForSecurityFile(FileInfo securityFile)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Pliki zabezpieczeń (*.ids)|*.ids";
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Plik zabezpieczeń";

            if (securityFile != null && securityFile.Directory != null && securityFile.Directory.Exists)
            {
                openFileDialog.InitialDirectory = securityFile.Directory.FullName;
                if (securityFile.Exists)
                    openFileDialog.FileName = securityFile.Name;
            }

            if (openFileDialog.ShowDialog() == DialogResult.OK && File.Exists(openFileDialog.FileName))
                return new FileInfo(openFileDialog.FileName);
            else
                return null;
        }

        /// <summary>
        /// Writes one file per report in ReportBase.Reports into exportPath, using Windows code
        /// page 1250. Per-document reports come from the document's stored ReportItem when present;
        /// otherwise they are generated, stored on the document and saved at once. Repository-wide
        /// reports are generated fresh on every run. Rows of the same report from different
        /// documents are concatenated in document order. Errors are logged and shown, and files
        /// written before the error stay on disk.
        /// </summary>
        public void ExportToCsv(String exportPath, IInfo info)
        {
            info.ShowInfo("Start procesu eksportu danych");
            try
            {
                var documents = _databaseContext.Documents;
                // Counted by a separate query, only for the progress text, e.g. '(3/120)' while
                // the third of 120 documents is prepared.
                int docCount = _databaseContext.Documents.Count();
                int docIdx = 0;

                Dictionary<String, List<String>> reportRows = new Dictionary<string, List<string>>();
                foreach (var doc in documents)
                {
                    docIdx += 1;
                    info.ShowInfo($"Przygotowanie danych do eksportu z dokumentu {doc.DocumentType} {doc.DocumentNumber}\r\n({docIdx}/{docCount})");

                    // Only documents with a non-null NkwSections collection get per-document
                    // reports; documents without it still advance the counter in the progress
                    // text.
                    if (doc.NkwSections != null)
                    {
                        using (var helper = new DocumentItemHelper(doc))
                        {
                            foreach (var report in ReportBase.Reports.Where(r => r.DocumentType.Equals(helper.DocumentItem.DocumentType)))
                            {
                                // A stored ReportItem is matched by report id; when one exists,
                                // its saved rows are used and GetReport is not called again for
                                // this document.
                                var reportItem = doc.Reports.FirstOrDefault(r => r.ReportType.Equals(report.Id));
                                string[] rows = null;
                                if (reportItem == null)
                                {
                                    rows = report.GetReport(helper, null);

                                    reportItem = new ReportItem()
                                    {
                                        ReportType = report.Id
                                    };

                                    // A null result still stores an item, with no rows assigned;
                                    // on the next export that item is found, so the report is not
                                    // generated again for this document.
                                    if (rows != null)
                                        reportItem.ReportRows = rows;

                                    doc.Reports.Add(reportItem);
                                    // Each newly generated item is saved right away, giving one
                                    // SaveChanges per generated report while the documents are
                                    // being enumerated.
                                    _databaseContext.SaveChanges();
                                }
                                else
                                    rows = reportItem.ReportRows;

                                // A report with no rows adds nothing to the collected rows, but it
                                // still gets a file containing only its header below.
                                if (rows == null || rows.Length == 0)
                                {
                                    continue;
                                }

                                // Rows accumulate under the report id, e.g. two documents yielding
                                // 3 and 2 rows leave 5 rows under that id, in document order.
                                if (reportRows.ContainsKey(report.Id))
                                    reportRows[report.Id].AddRange(rows);
                                else
                                    reportRows.Add(report.Id, rows.ToList());
                            }
                        }
                    }
                }

                // Repository reports get no document helper, only a ReportHelper holding every
                // ReportInfo query keyed by its report name.
                using (var reportHelper = new ReportHelper(_databaseContext, ReportInfo.ReportInfos.ToDictionary(q => q.ReportName, q => q.ReportQuery)))
                {
                    foreach (var report in ReportBase.Reports.Where(r => r.DocumentType.Equals("Repository")))
                    {
                        var rows = report.GetReport(null, reportHelper);

                        if (rows == null || rows.Length == 0)
                            continue;

                        // Uses Add, so a repository report whose id already holds rows from the
                        // document pass makes Add throw, and the whole export ends in the catch
                        // below.
                        reportRows.Add(report.Id, rows.ToList());
                    }
                }

                info.ShowInfo("Eksport raportów");
                // Every report gets a file, even one without rows. The header line comes first,
                // then any collected rows, and an existing file of the same name is deleted before
                // writing.
                foreach (var report in ReportBase.Reports)
                {
                    List<String> rows = new List<string>()
                    {
                        report.GetHeader()
                    };

                    if (reportRows.ContainsKey(report.Id))
                        rows.AddRange(reportRows[report.Id]);

                    var filePath = Path.Combine(exportPath, report.FileName);
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                    // Written with code page 1250, the same encoding the predefined-query CSV
                    // export uses further down.
                    File.WriteAllLines(filePath, rows, Encoding.GetEncoding(1250));
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                info.ShowError(ex.Message);
            }
            finally
            {
                info.HideInfo();
            }
        }

        /// <summary>
        /// Imports a batch of files one at a time. It skips non-PDF files, PDFs whose type is not
        /// recognised, and PDFs not newer than the stored copy of the same document, and it
        /// replaces older stored copies. A failure in one file is logged and the loop goes on, so
        /// only that file is lost. The progress bar runs to count + 2, e.g. 3 files end at step 4
        /// of 5. An empty list returns at once without showing the bar.
        /// </summary>
        public void ProcessFiles(IList<String> filePaths, IObjectListView objectListView, IProgressBar progressBar, MivoVo.Common.Interfaces.ILog appLog)
        {
            if (filePaths.Count <= 0)
                return;

            try
            {
                appLog.Log("Rozpoczęcie procesu importu danych");
                progressBar.ShowProgressBar(filePaths.Count + 2);

                int processed = 0;
                foreach (var filePath in filePaths)
                {
                    try
                    {
                        // Checked before processed is incremented, so the locator is reset before
                        // the 1st, 51st, 101st file and so on, and Current is read after any
                        // reset.
                        if (processed % 50 == 0)
                            _databaseContextLocator.Reset();

                        var databaseContext = _databaseContextLocator.Current;
                        // Incremented before any skip, so skipped and failed files advance the
                        // progress bar just like imported ones.
                        processed += 1;
                        var fileInfo = new FileInfo(filePath);

                        progressBar.SetProgressBarValue(fileInfo.Name, processed);
                        appLog.Log(fileInfo.Name);

                        // A new PDF controller for each file; it is used both to classify the file
                        // and to parse its content.
                        var pdfController = new Document.Pdf.Controller();
                        if (fileInfo.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var pdfDocInfo = pdfController.GetPdfDocumentInfo(fileInfo);
                            // A null info and DocumentType.Other both skip the file before
                            // anything is written.
                            if (pdfDocInfo == null || pdfDocInfo.DocumentType == DocumentType.Other)
                            {
                                appLog.Log("  Pominięcie procesowanie pliku z uwagi na nierozpoznany typ dokumentu");
                                continue;
                            }

                            var remDoc = databaseContext.GetDocumentByDocumentId(pdfDocInfo.DocumentId);

                            if (remDoc != null)
                            {
                                // Dates decide only when both are known. A file dated the same day
                                // as the stored copy, or earlier, is skipped, while one dated a
                                // day later replaces it. If either date is missing, the stored
                                // copy is always replaced.
                                if (remDoc.DocumentDate.HasValue && pdfDocInfo.DocumentDate.HasValue && pdfDocInfo.DocumentDate.Value.CompareTo(remDoc.DocumentDate.Value) <= 0)
                                {
                                    appLog.Log("  Pominięcie procesowanie pliku z uwagi na datę dokumentu");
                                    continue;
                                }

                                appLog.Log("  Nadpisanie zawartości dokumentu");
                                // The old copy is deleted with the second flag true, unlike the
                                // cleanup calls below that pass false; the list is refreshed so
                                // the removed document disappears from it.
                                databaseContext.DeleteDocument(remDoc, true);
                                objectListView.RefreshObjectListView();
                            }

                            // DocumentNumber holds the id that the duplicate lookup above searches
                            // for; UpdateDate records the local time of this import.
                            var docItem = new DocumentItem()
                            {
                                DocumentType = pdfDocInfo.DocumentType.ToString(),
                                DocumentNumber = pdfDocInfo.DocumentId,
                                DocumentDate = pdfDocInfo.DocumentDate,
                                FileName = fileInfo.Name,
                                UpdateDate = DateTime.Now,
                                FilePath = fileInfo.FullName
                            };

                            // The PDF is parsed as the type recognised above; the as-casts in the
                            // switch below give null if the parser returns a different document
                            // class.
                            var doc = pdfController.GetDocument(fileInfo, DocumentType2PdfDOcumentType(pdfDocInfo.DocumentType));

                            using (var itemHelper = new DocumentItemHelper(docItem))
                            {
                                try
                                {
                                    // The document row is added first with the flag false and its
                                    // content second with true; the helper wraps this same docItem
                                    // for the content methods.
                                    databaseContext.AddDocument(docItem, false);
                                    // Only KW, KRS and MSiG have content writers; any other
                                    // recognised type keeps only the document row.
                                    switch (pdfDocInfo.DocumentType)
                                    {
                                        case DocumentType.KW:
                                            databaseContext.AddNkw(itemHelper, doc as MivoVo.Document.Nkw.NkwDocument, true);
                                            break;
                                        case DocumentType.KRS:
                                            databaseContext.AddKrs(itemHelper, doc as MivoVo.Document.Krs.KrsDocument, true);
                                            break;
                                        case DocumentType.MSiG:
                                            databaseContext.AddMsg(itemHelper, doc as MivoVo.Document.Msg.MsgDocument, true);
                                            break;
                                    }
                                }
                                catch (DbUpdateException ex)
                                {
                                    // Walks to the innermost exception, whose message is logged
                                    // together with the full type name of the first failing entry,
                                    // or an empty name when there is none.
                                    Exception realEx = ex;
                                    while (realEx.InnerException != null)
                                    {
                                        realEx = realEx.InnerException;
                                    }

                                    string errorMessage = realEx.Message;
                                    String entityTypeName = "";
                                    if (ex.Entries.Count() > 0)
                                        entityTypeName = ex.Entries.First().Entity.GetType().FullName;

                                    log.Error($"Błąd zapisu obiektu typu: {entityTypeName}\r\n{errorMessage}");

                                    // The document added above is deleted again with the flag
                                    // false, and the exception is then rethrown to the per-file
                                    // handler below.
                                    databaseContext.DeleteDocument(docItem, false);

                                    throw;
                                }
                                catch (DbEntityValidationException ex)
                                {
                                    // Same logging as in ExportToIBase: one block per failing
                                    // entity with its type name and validation messages, followed
                                    // by the cleanup delete and a rethrow.
                                    if (ex.EntityValidationErrors != null && ex.EntityValidationErrors.Count() > 0)
                                    {
                                        foreach (var entValRes in ex.EntityValidationErrors)
                                        {
                                            String entityTypeName = "";
                                            var sbErrorsMessages = new StringBuilder();

                                            if (entValRes.Entry != null && entValRes.Entry.Entity != null)
                                                entityTypeName = entValRes.Entry.Entity.GetType().FullName;

                                            if (entValRes.ValidationErrors != null && entValRes.ValidationErrors.Count() > 0)
                                            {
                                                foreach (var entValErr in entValRes.ValidationErrors)
                                                    sbErrorsMessages.AppendLine(entValErr.ErrorMessage);
                                            }

                                            log.Error($"Błąd zapisu obiektu typu: {entityTypeName}\r\n{sbErrorsMessages}");
                                        }
                                    }

                                    databaseContext.DeleteDocument(docItem, false);

                                    throw;
                                }
                            }
                            objectListView.RefreshObjectListView();
                        }
                        else
                        {
                            appLog.Log("  Pominięcie procesowanie pliku z uwagi na nierozpoznany typ dokumentu");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Per-file handler: the full exception goes to the log file and the
                        // innermost message to the user-facing log, and then the loop continues
                        // with the next file.
                        log.Error(ex.Message, ex);
                        Exception extendedEx = ex;
                        while (extendedEx.InnerException != null)
                        {
                            extendedEx = extendedEx.InnerException;
                        }
                        appLog.Log("Pominięcie procesowania pliku z powodu wystąpienia sytuacji wyjątkowej: " + extendedEx.Message);
                    }
                }

                // The extra step after the loop is shown without a file name and marks the
                // postprocessing phase.
                processed++;
                progressBar.SetProgressBarValue(null, processed);
                appLog.Log("Postprocessing");
                // A fixed one-second pause before the closing log line.
                Thread.Sleep(1000);
                appLog.Log("Zakończenie procesu importu danych");
            }
            catch (Exception)
            {
            }
            finally
            {
                // The progress bar is hidden however the batch ends.
                progressBar.HideProgressBar();
            }
        }

        /// <summary>
        /// Maps the recognised register type to the parser's document type. Any unlisted value
        /// falls back to the KW type; Other never arrives here, because ProcessFiles skips it
        /// first.
        /// </summary>
        private static PdfDocumentType DocumentType2PdfDOcumentType(DocumentType documentType)
        {
            switch (documentType)
            {
                case DocumentType.KW:
                    return PdfDocumentType.NkwDocument;
                case DocumentType.KRS:
                    return PdfDocumentType.KrsDocument;
                case DocumentType.MSiG:
                    return PdfDocumentType.MsgDocument;
                default:
                    return PdfDocumentType.NkwDocument;
            }
        }

        /// <summary>
        /// Flattens one KRS section into grid rows. Tables are ordered by NumberInSection, objects
        /// by NumberInParent, attributes by NumberInObject and values by NumberInAttribute,
        /// followed by each attribute's nested objects and their attributes and values. Values
        /// rejected by CheckIfIncludeAttributeValue for the given index produce no row. Lp is the
        /// running row number, starting at 0.
        /// </summary>
        public static List<QueryItem> GetKrsPage(KrsSectionItem krsSectionItem, DocumentIndex documentIndex)
        {
            List<QueryItem> queryItems = new List<QueryItem>();

            if (krsSectionItem.KrsTables != null && krsSectionItem.KrsTables.Count > 0)
            {
                foreach (var krsTable in krsSectionItem.KrsTables.OrderBy(t => t.NumberInSection))
                {
                    // A leading zero is added only when the section has more than nine tables.
                    // With 12 tables, table 3 numbered X gives '(03) X', or '(03) X - title' when
                    // it has a title; with 5 tables it gives '(3) X'.
                    String group = String.Format("({0}{1}) {2}", krsSectionItem.KrsTables.Count > 9 && krsTable.NumberInSection < 10 ? "0" : "", krsTable.NumberInSection, krsTable.Number);
                    if (!String.IsNullOrWhiteSpace(krsTable.Title))
                        group = String.Format("({0}{1}) {2} - {3}", krsSectionItem.KrsTables.Count > 9 && krsTable.NumberInSection < 10 ? "0" : "", krsTable.NumberInSection, krsTable.Number, krsTable.Title);

                    foreach (var krsObject in krsTable.KrsObjects.OrderBy(o => o.NumberInParent))
                    {
                        string objectNumber = krsObject.Number;
                        foreach (var krsAttribute in krsObject.KrsAttributes.OrderBy(a => a.NumberInObject))
                        {
                            string attribute = krsAttribute.FullName;

                            if (krsAttribute.KrsAttributeValues != null && krsAttribute.KrsAttributeValues.Count > 0)
                            {
                                foreach (var krsAttributeValue in krsAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                                {
                                    if (!CheckIfIncludeAttributeValue(documentIndex, krsAttributeValue))
                                        continue;

                                    var queryItem = new QueryItem()
                                    {
                                        Lp = queryItems.Count,
                                        Grupa = group,
                                        Lp1 = objectNumber,
                                        Atrybut = attribute,
                                        Wersja = krsAttributeValue.Version,
                                        UkrytyAtrybut = krsAttributeValue.KrsAttribute.Name,
                                        Wartosc = krsAttributeValue.Value,
                                        IndeksWpisu = krsAttributeValue.From,
                                        IndeksWykreslenia = krsAttributeValue.To
                                    };
                                    queryItems.Add(queryItem);

                                    // Blanked after the first emitted value, so the object number
                                    // shows once per object and the attribute name once per
                                    // attribute; a value skipped by the filter blanks nothing.
                                    attribute = null;
                                    objectNumber = null;
                                }
                            }

                            if (krsAttribute.KrsObjects != null && krsAttribute.KrsObjects.Count > 0)
                            {
                                // Nested objects are taken in their stored order without sorting,
                                // while their attributes and values are sorted like the outer
                                // levels.
                                foreach (var krsSubObject in krsAttribute.KrsObjects)
                                {
                                    String subObject = krsSubObject.Number;
                                    foreach (var krsSubAttribute in krsSubObject.KrsAttributes.OrderBy(a => a.NumberInObject))
                                    {
                                        string subAttribute = krsSubAttribute.FullName;

                                        if (krsSubAttribute.KrsAttributeValues != null && krsSubAttribute.KrsAttributeValues.Count > 0)
                                        {
                                            foreach (var krsSubAttributeValue in krsSubAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                                            {
                                                if (!CheckIfIncludeAttributeValue(documentIndex, krsSubAttributeValue))
                                                    continue;

                                                var queryItem = new QueryItem()
                                                {
                                                    Lp = queryItems.Count,
                                                    Grupa = group,
                                                    Lp1 = objectNumber,
                                                    Atrybut = attribute,
                                                    Podobiekt = subObject,
                                                    Podatrybut = subAttribute,
                                                    UkrytyAtrybut = krsSubAttributeValue.KrsAttribute.Name,
                                                    Wersja = krsSubAttributeValue.Version,
                                                    Wartosc = krsSubAttributeValue.Value,
                                                    IndeksWpisu = krsSubAttributeValue.From,
                                                    IndeksWykreslenia = krsSubAttributeValue.To
                                                };
                                                queryItems.Add(queryItem);

                                                // A sub-row also clears the outer attribute and
                                                // object number, so when the outer attribute had no
                                                // shown value, its name appears on its first sub-row
                                                // instead.
                                                subAttribute = null;
                                                attribute = null;
                                                subObject = null;
                                                objectNumber = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return queryItems;
        }

        /// <summary>
        /// Builds four rows for each KRS source document: title, number, author and date, all under
        /// the group '(index) title'. The index is zero-padded to the width of the largest index,
        /// e.g. with a largest index of 12 the format is '0#' and index 3 gives '(03)'. Lp is the
        /// row count before the document, so all four rows share it, and only the title row carries
        /// the unpadded index in Lp1. Max throws on an empty collection, so at least one item is
        /// required.
        /// </summary>
        public static List<QueryItem> GetKrsPage(ICollection<KrsDocumentItem> krsDocumentItems, DocumentIndex documentIndex)
        {
            List<QueryItem> queryItems = new List<QueryItem>();
            string format = GetFormat(krsDocumentItems.Max(d => d.Index));
            foreach (var krsDocumentItem in krsDocumentItems)
            {
                String grupa = "(" + krsDocumentItem.Index.ToString(format) + ") " + krsDocumentItem.Title;

                var items = new List<QueryItem>()
                {
                    new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Lp1 = krsDocumentItem.Index.ToString(),
                        Atrybut = "Tytuł dokumentu",
                        UkrytyAtrybut = "Tytuł dokumentu",
                        Wartosc = krsDocumentItem.Title
                    },
                    new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Numer dokumentu",
                        UkrytyAtrybut = "Numer dokumentu",
                        Wartosc = krsDocumentItem.Signature
                    },
                    new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Autor dokumentu",
                        UkrytyAtrybut = "Autor dokumentu",
                        Wartosc = krsDocumentItem.Author
                    },
                    new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Data sporządzenia/wydania",
                        UkrytyAtrybut = "Data sporządzenia/wydania",
                        Wartosc = krsDocumentItem.Date
                    }
                };

                queryItems.AddRange(items);
            }
            return queryItems;
        }

        /// <summary>
        /// Turns an index cell such as '3, 5' into tooltip text. For each index it writes the
        /// matching source document's title, then its number, author and date when they are not
        /// blank. It then adds the value from section D1, table 1.4, whose trimmed From equals that
        /// index. Any token other than '-' that is not an integer makes int.Parse throw.
        /// </summary>
        public static String GetTooltipTextKrs(String index, DocumentItem documentItem)
        {
            var indexes = index.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder();
            foreach (var s in indexes)
            {
                if (String.IsNullOrWhiteSpace(s))
                    continue;

                if (s.Equals("-"))
                    continue;

                var intIdx = int.Parse(s);

                var krsDocumentItem = documentItem.KrsDocuments.FirstOrDefault(d => d.Index.Equals(intIdx));

                // AppendLine already ends each entry, so this extra break leaves an empty line
                // between the entries of different indexes.
                if (sb.Length > 0)
                    sb.Append("\r\n");
                sb.AppendLine(krsDocumentItem.Title);

                if (!String.IsNullOrWhiteSpace(krsDocumentItem.Signature))
                    sb.AppendLine(krsDocumentItem.Signature);

                if (!String.IsNullOrWhiteSpace(krsDocumentItem.Author))
                    sb.AppendLine(krsDocumentItem.Author);

                if (!String.IsNullOrWhiteSpace(krsDocumentItem.Date))
                    sb.AppendLine(krsDocumentItem.Date);

                // Only the first object and the first attribute of that table are searched; a
                // missing level anywhere on the path yields null, and the line is left out.
                var krsValue = documentItem
                    .GetKrsSection(KrsSectionTypeItem.SECTION_D1)?
                    .GetKrsTable(KrsTableTypeItem.TABLE_1_4)?.KrsObjects?
                    .FirstOrDefault()?.KrsAttributes?.FirstOrDefault()?.KrsAttributeValues?.FirstOrDefault(v => intIdx.ToString(CultureInfo.InvariantCulture).Equals(v.From?.Trim()))?.Value;

                if (!String.IsNullOrWhiteSpace(krsValue))
                    sb.AppendLine(krsValue);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adapts a KRS value to the shared filter by passing its From, To and Value.
        /// </summary>
        private static bool CheckIfIncludeAttributeValue(DocumentIndex documentIndex, KrsAttributeValueItem krsAttributeValueItem)
        {
            return CheckIfIncludeAttributeValue(documentIndex, krsAttributeValueItem.From, krsAttributeValueItem.To, krsAttributeValueItem.Value);
        }

        /// <summary>
        /// Returns the MSiG objects of a section, ordered by table NumberInSection and then by
        /// NumberInParent, without index filtering and without turning them into rows. A null or
        /// empty table collection gives an empty list.
        /// </summary>
        public static List<MsgObjectItem> GetMsgPage( MsgSectionItem msgSectionItem)
        {
            var result = new List<MsgObjectItem>();
            
            if (msgSectionItem.MsgTables != null && msgSectionItem.MsgTables.Count > 0)
            {
                foreach (var msgTable in msgSectionItem.MsgTables.OrderBy(t => t.NumberInSection))
                {
                    foreach (var msgObject in msgTable.MsgObjects.OrderBy(o => o.NumberInParent))
                    {
                        result.Add(msgObject);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Flattens a KW section exactly as the KRS section page does, with the same ordering,
        /// index filtering, zero-padded group names and blanking of repeated labels.
        /// </summary>
        public static List<QueryItem> GetKwPage(NkwSectionItem nkwSectionItem, DocumentIndex documentIndex)
        {
            List<QueryItem> queryItems = new List<QueryItem>();

            if (nkwSectionItem.NkwTables != null && nkwSectionItem.NkwTables.Count > 0)
            {
                foreach (var nkwTable in nkwSectionItem.NkwTables.OrderBy(t => t.NumberInSection))
                {
                    String group = String.Format("({0}{1}) {2}", nkwSectionItem.NkwTables.Count > 9 && nkwTable.NumberInSection < 10 ? "0" : "", nkwTable.NumberInSection, nkwTable.Number);
                    if (!String.IsNullOrWhiteSpace(nkwTable.Title))
                        group = String.Format("({0}{1}) {2} - {3}", nkwSectionItem.NkwTables.Count > 9 && nkwTable.NumberInSection < 10 ? "0" : "", nkwTable.NumberInSection, nkwTable.Number, nkwTable.Title);

                    foreach (var nkwObject in nkwTable.NkwObjects.OrderBy(o => o.NumberInParent))
                    {
                        string objectNumber = nkwObject.Number;
                        foreach (var nkwAttribute in nkwObject.NkwAttributes.OrderBy(a => a.NumberInObject))
                        {
                            string attribute = nkwAttribute.FullName;

                            if (nkwAttribute.NkwAttributeValues != null && nkwAttribute.NkwAttributeValues.Count > 0)
                            {
                                foreach (var nkwAttributeValue in nkwAttribute.NkwAttributeValues.OrderBy(v => v.NumberInAttribute))
                                {
                                    if (!CheckIfIncludeAttributeValue(documentIndex, nkwAttributeValue))
                                        continue;

                                    var queryItem = new QueryItem()
                                    {
                                        Lp = queryItems.Count,
                                        Grupa = group,
                                        Lp1 = objectNumber,
                                        Atrybut = attribute,
                                        Wersja = nkwAttributeValue.Version,
                                        UkrytyAtrybut = nkwAttributeValue.NkwAttribute.Name,
                                        Wartosc = nkwAttributeValue.Value,
                                        IndeksWpisu = nkwAttributeValue.From,
                                        IndeksWykreslenia = nkwAttributeValue.To
                                    };
                                    queryItems.Add(queryItem);

                                    attribute = null;
                                    objectNumber = null;
                                }
                            }

                            if (nkwAttribute.NkwObjects != null && nkwAttribute.NkwObjects.Count > 0)
                            {
                                foreach (var nkwSubObject in nkwAttribute.NkwObjects)
                                {
                                    String subObject = nkwSubObject.Number;
                                    foreach (var nkwSubAttribute in nkwSubObject.NkwAttributes.OrderBy(a => a.NumberInObject))
                                    {
                                        string subAttribute = nkwSubAttribute.FullName;

                                        if (nkwSubAttribute.NkwAttributeValues != null && nkwSubAttribute.NkwAttributeValues.Count > 0)
                                        {
                                            foreach (var nkwSubAttributeValue in nkwSubAttribute.NkwAttributeValues.OrderBy(v => v.NumberInAttribute))
                                            {
                                                if (!CheckIfIncludeAttributeValue(documentIndex, nkwSubAttributeValue))
                                                    continue;

                                                var queryItem = new QueryItem()
                                                {
                                                    Lp = queryItems.Count,
                                                    Grupa = group,
                                                    Lp1 = objectNumber,
                                                    Atrybut = attribute,
                                                    Podobiekt = subObject,
                                                    Podatrybut = subAttribute,
                                                    Wersja = nkwSubAttributeValue.Version,
                                                    UkrytyAtrybut = nkwSubAttributeValue.NkwAttribute.Name,
                                                    Wartosc = nkwSubAttributeValue.Value,
                                                    IndeksWpisu = nkwSubAttributeValue.From,
                                                    IndeksWykreslenia = nkwSubAttributeValue.To
                                                };
                                                queryItems.Add(queryItem);

                                                subAttribute = null;
                                                attribute = null;
                                                subObject = null;
                                                objectNumber = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return queryItems;
        }

        /// <summary>
        /// Builds rows for each KW source document: title and DocumentType always, then number,
        /// author, date and NumberWniosku only when not blank, so a document yields two to six
        /// rows. The group is '(padded index) DocumentType', padded to two digits when the largest
        /// index is between 10 and 99. As in the KRS variant, the rows of one document share Lp,
        /// only the first row carries Lp1, and an empty collection makes Max throw.
        /// </summary>
        public static List<QueryItem> GetKwPage(ICollection<NkwDocumentItem> nkwDocumentItems, DocumentIndex documentIndex)
        {
            List<QueryItem> queryItems = new List<QueryItem>();
            string format = GetFormat(nkwDocumentItems.Max(d => d.Index));
            foreach (var nkwDocumentItem in nkwDocumentItems)
            {
                String grupa = "(" + nkwDocumentItem.Index.ToString(format) + ") " + nkwDocumentItem.DocumentType;

                var items = new List<QueryItem>()
                {
                    new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Lp1 = nkwDocumentItem.Index.ToString(),
                        Atrybut = "Tytuł dokumentu",
                        UkrytyAtrybut = "Tytuł dokumentu",
                        Wartosc = nkwDocumentItem.Title
                    },
                    new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Rodzaj dokumentu",
                        UkrytyAtrybut = "Rodzaj dokumentu",
                        Wartosc = nkwDocumentItem.DocumentType
                    }
                };

                if (!String.IsNullOrWhiteSpace(nkwDocumentItem.Signature))
                {
                    items.Add(new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Numer dokumentu",
                        UkrytyAtrybut = "Numer dokumentu",
                        Wartosc = nkwDocumentItem.Signature
                    });
                }

                if (!String.IsNullOrWhiteSpace(nkwDocumentItem.Author))
                {
                    items.Add(new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Autor dokumentu",
                        UkrytyAtrybut = "Autor dokumentu",
                        Wartosc = nkwDocumentItem.Author
                    });
                }

                if (!String.IsNullOrWhiteSpace(nkwDocumentItem.Date))
                {
                    items.Add(new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Data sporządzenia/wydania",
                        UkrytyAtrybut = "Data sporządzenia/wydania",
                        Wartosc = nkwDocumentItem.Date
                    });
                }

                if (!String.IsNullOrWhiteSpace(nkwDocumentItem.NumberWniosku))
                {
                    items.Add(new QueryItem()
                    {
                        Lp = queryItems.Count,
                        Grupa = grupa,
                        Atrybut = "Numer wniosku",
                        UkrytyAtrybut = "Numer wniosku",
                        Wartosc = nkwDocumentItem.NumberWniosku
                    });
                }

                queryItems.AddRange(items);
            }
            return queryItems;
        }

        /// <summary>
        /// As in the register variant, "-" and blank entries are skipped; every other index must
        /// parse as an int and match an item in NkwDocuments.
        /// </summary>
        public static String GetTooltipTextKw(String index, DocumentItem documentItem)
        {
            var indexes = index.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder();
            foreach (var s in indexes)
            {
                if (String.IsNullOrWhiteSpace(s))
                    continue;

                if (s.Equals("-"))
                    continue;

                var intIdx = int.Parse(s);

                var nkwDocumentItem = documentItem.NkwDocuments.FirstOrDefault(d => d.Index.Equals(intIdx));

                if (sb.Length > 0)
                    sb.Append("\r\n");
                // Title and DocumentType are written even when blank, while the remaining fields
                // appear only when present; entries are separated by an empty line, as in the KRS
                // tooltip.
                sb.AppendLine(nkwDocumentItem.Title);
                sb.AppendLine(nkwDocumentItem.DocumentType);

                if (!String.IsNullOrWhiteSpace(nkwDocumentItem.Signature))
                    sb.AppendLine(nkwDocumentItem.Signature);

                if (!String.IsNullOrWhiteSpace(nkwDocumentItem.Author))
                    sb.AppendLine(nkwDocumentItem.Author);

                if (!String.IsNullOrWhiteSpace(nkwDocumentItem.Date))
                    sb.AppendLine(nkwDocumentItem.Date);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a tooltip for a row of tables 2.2.1 to 2.5.1 in section 'DZIAŁ II'. The row's
        /// value is looked up as attribute 1 in the sibling tables of the same group, and for each
        /// matching object the other attributes are listed as 'Name: Value' with their latest
        /// value. Rows outside those groups, a missing section or table, and the absence of related
        /// objects all give null. Example: a row in group '2.3.1' with value V searches tables
        /// 2.3.2 to 2.3.6 for objects whose attribute 1 holds V.
        /// </summary>
        public static String GetTooltipTextKw(QueryItem queryItem, DocumentItem documentItem, DocumentIndex documentIndex)
        {
            // Matched by substring anywhere in the group label; when several would match, the
            // first of the four in this order wins.
            var group = new[] { "2.2.1", "2.3.1", "2.4.1", "2.5.1" }
                .FirstOrDefault(g => queryItem.Grupa.Contains(g));
            if (group == null)
                return null;

            var nkwSection = documentItem.NkwSections.FirstOrDefault(s => s.NkwSectionType.Equals("DZIAŁ II"));
            var nkwTable = nkwSection?.NkwTables.FirstOrDefault(t => t.NkwTableType.Equals(group));

            if (nkwTable != null)
            {
                // Replace removes every '.1', which for these four names strips only the ending,
                // e.g. '2.4.1' becomes '2.4'.
                var prefix = group.Replace(".1", "");

                var relatedNkwObjectItem = GetRelatedNkwObjectItems(nkwSection, prefix, queryItem.Wartosc, documentIndex);
                if (relatedNkwObjectItem != null)
                {
                    var sb = new StringBuilder();
                    foreach (var obj in relatedNkwObjectItem)
                    {
                        // Between objects two breaks are added, this one and the one before the
                        // first attribute, which leaves an empty line; attributes of the same
                        // object sit on consecutive lines.
                        if (sb.Length > 0)
                            sb.Append("\r\n");
                        foreach (var nkwAttribute in obj.NkwAttributes)
                        {
                            // Attribute 1 is the key that linked the object to the row, so it is
                            // not repeated in the tooltip.
                            if (nkwAttribute.Number == 1)
                                continue;

                            // Only the value with the highest NumberInAttribute is shown, without
                            // the document-index filter; attributes without a value, or with an
                            // empty one, are left out.
                            var nkwAttributeValue = nkwAttribute.NkwAttributeValues.OrderByDescending(v => v.NumberInAttribute).FirstOrDefault();
                            if (nkwAttributeValue == null || String.IsNullOrEmpty(nkwAttributeValue.Value))
                                continue;

                            if (sb.Length > 0)
                                sb.Append("\r\n");
                            sb.AppendFormat("{0}: {1}", nkwAttribute.Name, nkwAttributeValue.Value);
                        }
                    }

                    return sb.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Zwraca listę powiązanych elementów na podstawie nazwy "rodzica" oraz wartości przekazanej w parametrze 'value'.
        /// </summary>
        /// <param name="nkwSectionItem">Obiekt reprezentujący sekcją.</param>
        /// <param name="tablePrefix">Nazwa "rodzica".</param>
        /// <param name="value">Wartość, którą należy wyszukać.</param>
        /// <returns>Listę powiązanych elementów na podstawie nazwy "rodzica" oraz wartości przekazanej w parametrze 'value'.</returns>
        private static List<NkwObjectItem> GetRelatedNkwObjectItems(NkwSectionItem nkwSectionItem, String tablePrefix, string value, DocumentIndex documentIndex)
        {
            var relatedNkwObjectItems = new List<NkwObjectItem>();
            // Searches the related tables prefix.2 through prefix.6, skipping numbers that have no
            // table. An object qualifies when its attribute 1 holds a value equal to the given one
            // that also passes the index filter.
            foreach (var nr in new string[] { "2", "3", "4", "5", "6" })
            {
                String tableName = tablePrefix + "." + nr;
                var nkwTable = nkwSectionItem.NkwTables.FirstOrDefault(t => t.NkwTableType.Equals(tableName));

                if (nkwTable == null)
                    continue;

                var rels =
                    nkwTable.NkwObjects.Where(o =>
                        o.NkwAttributes.Any(a =>
                            a.Number.HasValue && a.Number.Equals(1) &&
                            a.NkwAttributeValues.Any(v => value.Equals(v.Value) && CheckIfIncludeAttributeValue(documentIndex, v))));
                if (rels != null) relatedNkwObjectItems.AddRange(rels);
            }

            // Returns null rather than an empty list when nothing matches, which the tooltip
            // builder treats as having no tooltip.
            if (relatedNkwObjectItems.Count > 0)
                return relatedNkwObjectItems;
            else
                return null;
        }

        /// <summary>
        /// Builds a custom numeric format with one '0' for each digit of maxId beyond the first,
        /// followed by '#'. So 5 gives '#', 42 gives '0#' and 123 gives '00#'. Formatting an index
        /// with it pads the index to the digit count of the largest one, e.g. 7 with '00#' becomes
        /// '007'.
        /// </summary>
        private static string GetFormat(int maxId)
        {
            int x = 0;
            var max = (double)maxId;
            while (max >= 10)
            {
                x++;
                max /= 10;
            }
            String result = null;
            for (int i = 0; i < x; i++)
            {
                if (result == null)
                    result = "0";
                else
                    result += "0";
            }

            return result + "#";
        }

        /// <summary>
        /// Adapts a KW value to the shared filter by passing its From, To and Value.
        /// </summary>
        private static bool CheckIfIncludeAttributeValue(DocumentIndex documentIndex, NkwAttributeValueItem nkwAttributeValueItem)
        {
            return CheckIfIncludeAttributeValue(documentIndex, nkwAttributeValueItem.From, nkwAttributeValueItem.To, nkwAttributeValueItem.Value);
        }

        /// <summary>
        /// Decides whether a value is shown for the selected document index. A value with no From,
        /// no To (empty or '-') and no content (empty, or '/ /' after trimming) is always hidden.
        /// With no index selected, everything else is shown. Otherwise the value is hidden when
        /// every From index is later than the selection, or when any To index is at or before it.
        /// With index 5, From '3, 7' and To '-' is shown, From '6' is hidden, and From '3' with To
        /// '4' is hidden.
        /// </summary>
        private static bool CheckIfIncludeAttributeValue(DocumentIndex documentIndex, string from, string to, string value)
        {
            if ((String.IsNullOrEmpty(from) || from.Equals("-")) &&
                (String.IsNullOrEmpty(to) || to.Equals("-")) &&
                (String.IsNullOrEmpty(value) || value.Trim().Equals("/ /"))
                )
                return false;

            // documentIndex must not be null; only its Value may be missing, in which case every
            // value that survived the first check is shown.
            if (!documentIndex.Value.HasValue)
                return true;
            
            if (!String.IsNullOrEmpty(from) && !from.Equals("-"))
            {
                // Index lists are split on commas and each trimmed part must parse as an integer,
                // or Int32.Parse throws when the condition below enumerates them.
                var indexTexts = from.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                var indexes = indexTexts.Select(i => Int32.Parse(i.Trim()));
                if (indexes.All(i => i > documentIndex.Value.Value))
                    return false;
            }

            if (!String.IsNullOrEmpty(to) && !to.Equals("-"))
            {
                var indexTexts = to.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                var indexes = indexTexts.Select(i => Int32.Parse(i.Trim()));
                if (indexes.Any(i => i <= documentIndex.Value.Value))
                    return false;
            }

            return true;
        }

        #region Business controls

        /// <summary>
        /// Brings forward the tab page holding the controls container, creates a control for the
        /// object and makes it the active tab; an unknown type name only shows the message from
        /// InitBusinessControl.
        /// </summary>
        public void ShowBusinessControl(String objectTypeName, String objectId)
        {
            EnsureActiveTab();
            var controlInfo = InitBusinessControl(objectTypeName, objectId);
            if (controlInfo != null)
                SetActiveControlInfo(controlInfo);
        }

        /// <summary>
        /// Creates the registered class through its constructor taking objectId, this controller,
        /// the action panel and otherParams, and adds the result as the first tab. An unregistered
        /// type name shows a message box and returns null. If the created object is not an
        /// IControlInfo, null is returned and nothing is added.
        /// </summary>
        public IControlInfo InitBusinessControl(String objectTypeName, String objectId, String otherParams = null)
        {
            if (!_businessControls.ContainsKey(objectTypeName))
            {
                MessageBox.Show(String.Format("Brak implementacji typu: [{0}]", objectTypeName));
                return null;
            }

            var type = _businessControls[objectTypeName];
            var controlInfo = Activator.CreateInstance(type, objectId, this, _actionPanel, otherParams) as IControlInfo;
            if (controlInfo != null)
                AddControlInfo(controlInfo);
            return controlInfo;
        }

        #endregion
        #region Implementation of IProject

        /// <summary>
        /// Returns the shared context's own set, so queries on it run against the project database
        /// through that context.
        /// </summary>
        public DbSet<DocumentItem> GetDocuments()
        {
            return _databaseContext.Documents;
        }

        /// <summary>
        /// Shows a wait message and processes pending window messages so the message can be
        /// painted. It then deletes the document with the second flag true, as the import does when
        /// it replaces a copy, and refreshes the list. The message is hidden even when deletion
        /// fails, but the exception is not caught here.
        /// </summary>
        public void DeleteDocument(DocumentItem documentItem, IInfo info, IObjectListView objectListView)
        {
            info.ShowInfo($"Trwa usuwanie dokumentu {documentItem.DocumentType} o numerze {documentItem.DocumentNumber}.\r\nProszę czekać.");
            System.Windows.Forms.Application.DoEvents();
            try
            {
                _databaseContext.DeleteDocument(documentItem, true);
                objectListView.RefreshObjectListView();
            }
            finally
            {
                info.HideInfo();
            }
        }

        /// <summary>
        /// Does nothing when actionPanel is null. Otherwise it registers the business control
        /// types, stores the panel, and builds and shows a controls container over additionalPanel.
        /// </summary>
        public void SetPanels(System.Windows.Forms.Panel actionPanel, Panel additionalPanel)
        {
            if (actionPanel != null)
                InitializeBusinessControls();

            if (actionPanel != null)
            {
                _actionPanel = actionPanel;
                _controlsContainer = new ControlsContainer(this, additionalPanel);
                _controlsContainer.ShowControl();
            }
        }

        public void InitializeBusinessControls()
        {
            // Each instance here exists only so its BusinessControlType and class can be read;
            // InitBusinessControl later creates fresh instances of that class.
            foreach (IControlInfo controlInfo in new IControlInfo[]
            {
                new DocumentKW(),
                new DocumentKRS(),
                new DocumentMSiG(),

                new Entity(),
                new PESEL(),
                new REGON(),
                new NIP(),
                new KRS()
            })
            {
                // Dictionary.Add throws on a repeated name, so the eight names must differ, and
                // registration can succeed only once per controller; a second SetPanels with a
                // non-null panel throws.
                _businessControls.Add(controlInfo.BusinessControlType, controlInfo.GetType());
            }
        }

        /// <summary>
        /// Perform text search based on phrase in all candidates for each of the query
        /// </summary>
        /// <param name="phrase">Text which is to be search</param>
        /// <param name="queryNames">List of query names to include</param>
        /// <param name="domains">List of domains to include</param>
        /// <returns>Results</returns>
        public List<SearchResultItem> DoSearch(String phrase, String[] queryNames, List<String> domains)
        {
            var searchResultItems = new List<SearchResultItem>();

            // The phrase is wrapped in percent signs, e.g. 'abc' becomes '%abc%', and passed
            // unchanged to every named query.
            String searchPhrase = String.Format("%{0}%", phrase);

            foreach (var queryName in queryNames)
            {
                // Queries run in the order of queryNames and their rows are appended in that
                // order; an unknown name throws and discards the rows already gathered.
                var searchInfo = SearchInfo.GetSearchInfo(queryName);

                if (searchInfo == null)
                    throw new Exception("DoSearch [queryInfo not exists] exception");

                var rows = searchInfo.DoSearch(_databaseContext, domains, searchPhrase);
                if (rows != null)
                    searchResultItems.AddRange(rows);
            }

            return searchResultItems;
        }

        /// <summary>
        /// Do query defined in a query info object
        /// </summary>
        /// <param name="objectType">Type of the object</param>
        /// <param name="queryName">Name of the query</param>
        /// <param name="parameter">Search phrase</param>
        /// <param name="simplifyDataTable">True if the result has to be simplified with Helpers.SimplifyDataTable()</param>
        /// <returns>Results of search in standard DataTable</returns>
        public DataTable DoQuery(string objectType, string queryName, string parameter, bool simplifyDataTable = false)
        {
            var queryInfo = QueryInfo.GetQueryInfo(objectType, queryName);
            var queryDataTable = queryInfo.DoQuery(_databaseContext, parameter);

            // When simplification is requested, the names of all registered business control types
            // go to Helpers.SimplifyDataTable, with null as its third argument.
            if (simplifyDataTable)
                return Helpers.SimplifyDataTable(queryDataTable, _businessControls.Select(bc => bc.Key).ToArray(), null);
            else
                return queryDataTable;
        }

        public string GetUserId()
        {
            // Both the user id and the user name are the name of the account running the process,
            // so the two methods always return the same string.
            return Environment.UserName;
        }

        public string GetUserName()
        {
            return Environment.UserName;
        }

        public string GetProjectId()
        {
            // The project id and name are the same string passed to the constructor, which also
            // names the project database.
            return _projectName;
        }

        public string GetProjectName()
        {
            return _projectName;
        }

        public string[] GetBusinessControlTypeNames()
        {
            // The names registered by InitializeBusinessControls, taken from the dictionary keys.
            string[] businessControlTypeNames = _businessControls.Select(bc => bc.Key).ToArray();

            return businessControlTypeNames
                .Where(item => businessControlTypeNames.Any(item0 => item0.Equals(item, StringComparison.InvariantCultureIgnoreCase)))
                .ToArray();
        }

        public List<PredefinedQueryInfo> GetPredefinedQueriesInfo()
        {
            return PredefinedQueryInfo.PredefinedQueryInfos;
        }

        public DataTable DoPredefinedQuery(PredefinedQueryInfo predefinedQueryInfo, Dictionary<string, object> parameters)
        {
            // The registered type names go along with the query, as in DoQuery's simplified mode.
            return predefinedQueryInfo.DoQuery(_databaseContext, parameters, _businessControls.Select(bc => bc.Key).ToArray());
        }

        #endregion
        #region Predefined query results export

        /// <summary>
        /// Wyniki zapytania predefiniowanego jako raport (poza ReportBase.Reports): nagłówek to nazwy kolumn bez
        /// ostatniej, ukrytej w kontrolce (akcje wiersza), wiersze jak w raportach CSV, w trybie demo maskowane.
        /// </summary>
        private class PredefinedQueryResultsReport : ReportBase
        {
            private readonly DataTable _results;
            private readonly DataColumn[] _columns;

            public PredefinedQueryResultsReport(String queryName, DataTable results) : base("Query", queryName, queryName, queryName)
            {
                _results = results;
                // With columns A, B and a trailing actions column, the report holds A and B only.
                _columns = results.Columns.Cast<DataColumn>().Take(results.Columns.Count - 1).ToArray();
            }

            public override string GetHeader()
            {
                // Semicolons inside names become commas, so the header splits back into exactly
                // one field per exported column.
                return string.Join(";", _columns.Select(c => c.ColumnName.Replace(';', ',')));
            }

            protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper)
            {
                // Values get the same semicolon replacement, e.g. 'a;b' is written as 'a,b', so
                // every row splits into as many fields as the header. ToString turns DBNull into
                // an empty string and other types into their current-culture text.
                return _results.Rows.Cast<DataRow>().Select(r => string.Join(";", _columns.Select(c => r[c].ToString().Replace(';', ',')))).ToList();
            }
        }

        public void ExportPredefinedQueryResultsToCsv(String filePath, String queryName, DataTable results, IInfo info)
        {
            // The fields are joined again with semicolons, header first, and written with code
            // page 1250, the same encoding as the report CSV files.
            ExportPredefinedQueryResults(filePath, queryName, results, info, (header, rows) =>
                File.WriteAllLines(filePath, new[] { header }.Concat(rows).Select(r => string.Join(";", r)), Encoding.GetEncoding(1250)));
        }

        /// <summary>
        /// Writes a landscape A4 PDF holding the query name as a title and then one table with a
        /// column per header field, header row first. Cells are added in row order, and PdfPTable
        /// starts a new row after every header.Length cells. Rows therefore line up because each
        /// has as many fields as the header.
        /// </summary>
        public void ExportPredefinedQueryResultsToPdf(String filePath, String queryName, DataTable results, IInfo info)
        {
            ExportPredefinedQueryResults(filePath, queryName, results, info, (header, rows) =>
            {
                // Uses the built-in Helvetica with the CP1250 encoding, not embedded, at 8 points,
                // so that Central European letters in the values can be shown.
                var font = new iTextSharp.text.Font(iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1250, false), 8);
                var document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate());
                using (var stream = new FileStream(filePath, FileMode.Create))
                {
                    iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                    document.Open();
                    document.Add(new iTextSharp.text.Paragraph(queryName, font));
                    var table = new iTextSharp.text.pdf.PdfPTable(header.Length) { WidthPercentage = 100, SpacingBefore = 10 };
                    foreach (var value in new[] { header }.Concat(rows).SelectMany(r => r))
                        table.AddCell(new iTextSharp.text.Phrase(value, font));
                    document.Add(table);
                    // The document is closed inside the using block, so its output is complete
                    // before the file stream is disposed.
                    document.Close();
                }
            });
        }

        /// <summary>
        /// Nowa baza Access z jedną tabelą o nazwie zapytania; kolumny tekstowe (LONGTEXT), by numery zachowały zera.
        /// </summary>
        public void ExportPredefinedQueryResultsToMdb(String filePath, String queryName, DataTable results, IInfo info)
        {
            ExportPredefinedQueryResults(filePath, queryName, results, info, (header, rows) =>
            {
                var builder = new System.Data.Common.DbConnectionStringBuilder();
                builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
                builder["Data Source"] = filePath;
                // Connects through the Jet OLE DB 4.0 provider to filePath. The table creation and
                // every insert share one transaction, committed only after the last row. An
                // exception before Commit leaves it uncommitted and reaches the shared handler.
                using (var connection = new JetEntityFrameworkProvider.JetConnection(builder.ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            // Names are put in square brackets as given, with one LONGTEXT column
                            // per header field, e.g. header fields A and B give CREATE TABLE
                            // [name] ([A] LONGTEXT, [B] LONGTEXT).
                            command.CommandText = $"CREATE TABLE [{queryName}] ({string.Join(", ", header.Select(c => $"[{c}] LONGTEXT"))})";
                            command.ExecuteNonQuery();
                        }
                        foreach (var row in rows)
                        {
                            using (var command = connection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                // Values are bound to positional '?' markers in the order they are
                                // added, so the nth parameter fills the nth column; each row uses
                                // its own command.
                                command.CommandText = $"INSERT INTO [{queryName}] VALUES ({string.Join(", ", row.Select(v => "?"))})";
                                foreach (var value in row)
                                {
                                    var parameter = command.CreateParameter();
                                    parameter.Value = value;
                                    command.Parameters.Add(parameter);
                                }
                                command.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                }
            });
        }

        /// <summary>
        /// Istniejący plik jest zastępowany, jak w raportach CSV; błąd trafia do dziennika i okna.
        /// </summary>
        private void ExportPredefinedQueryResults(String filePath, String queryName, DataTable results, IInfo info, Action<string[], List<string[]>> write)
        {
            // Shared path of the three exporters. It builds the report rows, splits them and the
            // header back into fields on ';', removes any existing file and hands both to the
            // writer. Rows are built before the file is deleted, so a failure while building
            // leaves an earlier file in place; a failure inside the writer happens after the
            // deletion.
            info.ShowInfo($"Eksport wyników zapytania {queryName}");
            try
            {
                var report = new PredefinedQueryResultsReport(queryName, results);
                // GetReport is the base class's method; each line it returns is split into fields
                // for the writers.
                var rows = report.GetReport().Select(r => r.Split(';')).ToList();

                if (File.Exists(filePath))
                    File.Delete(filePath);
                write(report.GetHeader().Split(';'), rows);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                info.ShowError(ex.Message);
            }
            finally
            {
                info.HideInfo();
            }
        }

        #endregion
        #region Controls

        public void ClearControlInfos()
        {
            // Closes all tabs by emptying the list and rendering it; the controls container must
            // already exist.
            _controlInfos.Clear();
            _controlsContainer.RenderControlInfos(this, _controlInfos);
        }

        /// <summary>
        /// Adds a new tab based on supplied control info, the tab will be located left to the right edge of the window.
        /// </summary>
        /// <param name="controlInfo"></param>
        public void AddControlInfo(IControlInfo controlInfo)
        {
            // Reverse, Add and Reverse put the new item at the front: [A, B] becomes [B, A], then
            // [B, A, C], then [C, A, B].
            _controlInfos.Reverse();
            _controlInfos.Add(controlInfo);
            _controlInfos.Reverse();
            _controlsContainer.RenderControlInfos(this, _controlInfos);
        }

        /// <summary>
        /// Removes the tab on which the supplied control info is assigned.
        /// </summary>
        /// <param name="controlInfo"></param>
        public void RemoveControlInfo(IControlInfo controlInfo)
        {
            // A control info that is not in the list is ignored, and no re-render happens.
            if (!_controlInfos.Contains(controlInfo))
                return;
            _controlInfos.Remove(controlInfo);
            _controlsContainer.RenderControlInfos(this, _controlInfos);
        }

        public void SetActiveControlInfo(IControlInfo controlInfo)
        {
            // The container marks the tab as active; only controls derived from ControlBase are
            // also asked to show themselves.
            var originalControlInfo = controlInfo as ControlBase;
            _controlsContainer.SetActiveControlInfo(controlInfo);
            if (originalControlInfo == null)
                return;
            originalControlInfo.ShowControl();
        }

        public void EnsureActiveTab()
        {
            // Finds the tab page containing the controls container by walking up its parents, and
            // selects it in its TabControl if it is not already selected; nothing happens when the
            // container is not inside a tab page.
            var tabPage = GetTabPage(_controlsContainer);
            if (tabPage != null && tabPage.Parent is TabControl)
            {
                var tabControl = tabPage.Parent as TabControl;

                if (tabControl != null && tabControl.SelectedTab != tabPage)
                    tabControl.SelectedTab = tabPage;
            }
        }

        private TabPage GetTabPage(Control control)
        {
            // Recursive walk up the Parent chain that ends at the first TabPage, or at null above
            // the top-level control.
            if (control == null)
                return null;

            if (control is TabPage)
                return control as TabPage;

            return GetTabPage(control.Parent);
        }

        /// <summary>
        /// Saves the state of all supplied control infos into the database for later use.
        /// </summary>
        public void SaveControlInfosState()
        {
            // saving the tab headers in reverse order, so their presentation will be reversed
            List<string[]> controlTabs = _controlInfos.Select(controlInfo => new[]
            {
                controlInfo.BusinessControlType,
                controlInfo.ObjectName,
                controlInfo.ObjectType,
                controlInfo.TranslatedObjectType,
                controlInfo.Stub
            }).Reverse().ToList();

            // Each tab is stored as five strings: control type, object name, object type,
            // translated type and Stub. With tabs [C, A, B] the saved order is [B, A, C].
            string serializedInfo = Helpers.SerializeListOfTabs(controlTabs);

            // Stored as a project database parameter named 'przybornik', the same key
            // LoadControlInfosState reads.
            _databaseContext.SaveParameterValue("przybornik", serializedInfo);
        }

        /// <summary>
        /// Loads the state of all control infos from the database a restores them.
        /// </summary>
        public void LoadControlInfosState()
        {
            // Existing tabs are dropped first, so loading replaces them rather than adding to
            // them; the list is rendered once at the end even when nothing was saved.
            _controlInfos.Clear();
            var serializedInfo = _databaseContext.GetParameterValue("przybornik");
            if (!string.IsNullOrWhiteSpace(serializedInfo))
            {
                List<string[]> controlInfos = Helpers.DeserializeListOfTabs(serializedInfo);
                if (controlInfos != null && controlInfos.Count > 0)
                {
                    foreach (string[] restoreState in controlInfos)
                    {
                        // delibaretely do not check the non-essential data integrity (try-catch)
                        try
                        {
                            // Field 4, the Stub, holds up to two parts separated by '||': the
                            // object id or query name, then optional extra parameters, e.g.
                            // 'id||params'. An entry with fewer than five fields throws here and
                            // is skipped by the catch below.
                            var restoreState4 = restoreState[4].Split(new string[] {"||"}, StringSplitOptions.None);
                            switch (restoreState[0])
                            {
                                case "predefiniowaneZapytanie":
                                    // Predefined-query tabs are not registered business controls,
                                    // so they are built directly from the query name, this
                                    // controller, the action panel and the extra parameters.
                                    string predefinedQueryName = restoreState4.Length > 0 ? restoreState4[0] : null;
                                    var predefinedQueryControl = new PredefinedQueryControl(
                                        predefinedQueryName,
                                        this,
                                        _actionPanel,
                                        restoreState4.Length > 1 ? restoreState4[1] : null
                                    );
                                    // Like the default branch, AddControlInfo inserts at the front,
                                    // so the saved order of the tabs comes back.
                                    AddControlInfo(predefinedQueryControl);

                                    break;
                                default:
                                    // Registered types go through InitBusinessControl, which adds
                                    // the tab itself; an unknown type shows its message box even
                                    // during restoring.
                                    string objectId = restoreState4.Length > 0 ? restoreState4[0] : null;
                                    InitBusinessControl(restoreState[0], objectId,
                                        restoreState4.Length > 1 ? restoreState4[1] : null);

                                    break;       
                            }
                        }
                        catch
                        {
                            // IGNORED
                        }
                    }
                }
            }

            // AddControlInfo has already rendered after each restored tab; this final render also
            // covers the case with no saved tabs.
            _controlsContainer.RenderControlInfos(this, _controlInfos);
        }

        public void RefreshControlInfoState()
        {
            _controlsContainer.RenderControlInfos(this, _controlInfos);
        }

        #endregion

        public static void ShowError(String message)
        {
            // Shows an error box with the application's fixed caption. When ShowMessageOwner is
            // set, the box is owned by it and shown through its PerformSafely helper; otherwise it
            // has no owner.
            if (ShowMessageOwner == null)
                MessageBox.Show(message, "Repozytorium danych KRS, NKW i MSiG", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                ShowMessageOwner.PerformSafely(() => MessageBox.Show(ShowMessageOwner, message, "Repozytorium danych KRS, NKW i MSiG", MessageBoxButtons.OK, MessageBoxIcon.Error));
        }

        public static void ShowMessage(String message)
        {
            // Same routing as ShowError, with the information icon instead of the error icon.
            if (ShowMessageOwner == null)
                MessageBox.Show(message, "Repozytorium danych KRS, NKW i MSiG", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                ShowMessageOwner.PerformSafely(() => MessageBox.Show(ShowMessageOwner, message, "Repozytorium danych KRS, NKW i MSiG", MessageBoxButtons.OK, MessageBoxIcon.Information));
        }

        public void Dispose()
        {
            // Only the shared context is disposed here, followed by a forced collection and a
            // finalizer wait, as in the constructor.
            if (_databaseContext != null)
            {
                _databaseContext.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
