/*
 * Runs batch extraction over the PDF files in a directory on a background thread and writes text
 * report files into that same directory. ExecuteOperationNkw and ExecuteOperationKrs start one
 * worker thread, refusing while an earlier one is alive, and it runs ExecuteAsyncNkw or
 * ExecuteAsyncKrs. Both follow the same sequence: check the directory, delete the report files
 * named by the document type's GetReports, gather a header plus per-document lines for each
 * PdfReport, then write one file per report. Progress goes out through the Log event with a
 * timestamp, and ThreadEnded signals the end of a run. The thread field is the only shared state,
 * and AbortOperation acts on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using MivoVo.Document.Nkw;
using MivoVo.Document.Pdf;
using MivoVo.Document.Pdf.Common;

using MivoVo.Document.Krs;

namespace MivoVo.Application.Controllers
{
    #region Class

    public class ApplicationController
    {

        #region Delegate

        /// <summary>
        /// Both events fire on the worker thread, so handlers that touch UI state must marshal back
        /// themselves.
        /// </summary>
        public delegate void LogHandler(string message);
        public delegate void ThreadEndedHandler();

        #endregion

        #region Event

        /// <summary>
        /// The event is raised at the moment of saving the log message.
        /// </summary>
        public event LogHandler Log;

        /// <summary>
        /// The event is raised when the thread is terminated.
        /// </summary>
        public event ThreadEndedHandler ThreadEnded;

        #endregion

        #region Variable

        /// <summary>
        /// Holds the most recently started worker; it is replaced on each accepted start and never
        /// cleared.
        /// </summary>
        private Thread thread;

        #endregion

        #region Method
        #region Public

        /// <summary>
        /// Stops an asynchronous operation.
        /// <summary>
        public bool AbortOperation()
        {
            // A finished worker counts as stopped, so this returns true with nothing to do.
            if (thread != null && !thread.IsAlive)
                return true;
            else if (thread != null)
            {
                // Abort raises ThreadAbortException inside the worker, which the per-file catch
                // blocks log.
                thread.Abort();
                return true;
            }
            // Reached only when no operation has ever been started.
            return false;
        }

        public bool ExecuteOperationNkw(DirectoryInfo pdfNkwDirectoryInfo, List<PdfReport> reports)
        {
            // Only one run at a time: a live worker makes the call log and return false without
            // starting anything.
            if (thread != null && thread.IsAlive)
            {
                OnLog("Trwa proces przetwarzania danych.");
                return false;
            }

            // The lambda captures the arguments, so the caller must not change the reports list
            // while the worker runs.
            thread = new Thread(() => ExecuteAsyncNkw(pdfNkwDirectoryInfo, reports));
            thread.Start();
            return true;
        }

        public bool ExecuteOperationKrs(DirectoryInfo pdfKrsDirectoryInfo, List<PdfReport> reports)
        {
            if (thread != null && thread.IsAlive)
            {
                OnLog("Trwa proces przetwarzania danych.");
                return false;
            }

            thread = new Thread(() => ExecuteAsyncKrs(pdfKrsDirectoryInfo, reports));
            thread.Start();
            return true;
        }

        #endregion

        #region Private

        /// <summary>
        /// Executes an asynchronous operation.
        /// <summary>
        public void ExecuteAsyncNkw(DirectoryInfo pdfNkwDirectoryInfo, List<PdfReport> pdfReports)
        {
            // A missing directory still raises ThreadEnded, so listeners waiting for the end are
            // released.
            if (!pdfNkwDirectoryInfo.Exists)
            {
                OnLog("Katalog [{0}] nie istnieje.", pdfNkwDirectoryInfo.FullName);
                OnLog("Proces przetwarzania danych nie zostanie uruchomiony.");
                OnThreadEnded();
                return;
            }

            OnLog("Usunięcie historycznych wersji raportów.");
            // Deletes every report file NkwDocument knows of, not only the ones requested, so
            // stale output from earlier runs cannot remain.
            var files = NkwDocument.GetReports().Select(r => r.FileName);
            try
            {
                foreach (var file in files)
                {
                    var path = Path.Combine(pdfNkwDirectoryInfo.FullName, file);
                    if (File.Exists(path))
                        File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                // A failed delete stops the run before any PDF is read.
                OnLog("Wystąpiła sytuacja wyjątkowa [{0}].", ex.Message);
                OnLog("Proces przetwarzania danych nie zostanie uruchomiony.");
                OnThreadEnded();
                return;
            }

            OnLog("Start procesu przetwarzania danych z katalogu [{0}].", pdfNkwDirectoryInfo.FullName);

            // Keyed by report Id, so Ids must be unique: Dictionary.Add throws on a duplicate, and
            // this line sits outside any try block.
            var reports = new Dictionary<String, List<String>>();
            foreach (var pdfReport in pdfReports)
                reports.Add(pdfReport.Id, new List<String>() { pdfReport.GetHeader() });

            // Files are processed in the order GetFiles returns, and each report's lines follow
            // that order.
            var pdfFiles = pdfNkwDirectoryInfo.GetFiles("*.pdf");
            foreach (var file in pdfFiles)
            {
                try
                {
                    OnLog("Rozpoczęto przetwarzanie danych ze zbioru danych [{0}].", file.Name);

                    var controller = new MivoVo.Document.Pdf.Controller();
                    // The as cast yields null when the controller returns null or another document
                    // type, and that file is skipped.
                    var pdfDocument = controller.GetDocument(file, PdfDocumentType.NkwDocument) as NkwDocument;
                    if (pdfDocument == null)
                        OnLog("Zbiór danych [{0}] nie został rozpoznany jako PDF NKW. Zbiór danych zostanie pominięty.", file.Name);
                    else
                    {
                        foreach (var pdfReport in pdfReports)
                        {
                            // Each recognised document adds its lines to every report; with 2
                            // reports and 3 recognised PDFs, each report gets its header plus the
                            // lines from all 3 documents.
                            reports[pdfReport.Id].AddRange(pdfReport.GetReport(pdfDocument));
                        }
                    }

                    OnLog("Zakończono przetwarzanie danych ze zbioru danych [{0}].", file.Name);
                }
                catch (ThreadAbortException)
                {
                    // ThreadAbortException is rethrown by the runtime at the end of this catch
                    // unless reset, so after this message the report writing and OnThreadEnded
                    // below do not run.
                    OnLog("Proces przetwarzania został przerwany.");
                }
                catch (Exception ex)
                {
                    // Any other failure skips only the current file; lines it added before failing
                    // stay in the reports.
                    OnLog("Wystąpiła sytuacja wyjątkowa [{0}]. Zbiór danych zostanie pominięty.", ex.Message);
                    OnLog("Szczegóły sytucji wyjątkowej:\r\n{0}", ex.StackTrace);
                }
            }
            
            OnLog("Generowanie raportów.");
            try
            {
                // Reports are written even when some or all files failed, so a report may hold
                // only its header.
                foreach (var pdfReport in pdfReports)
                {
                    var path = Path.Combine(pdfNkwDirectoryInfo.FullName, pdfReport.FileName);
                    if (File.Exists(path))
                        File.Delete(path);
                    // Written in code page 1250, one element per line, with the header as the
                    // first line.
                    File.WriteAllLines(path, reports[pdfReport.Id], Encoding.GetEncoding(1250));
                }
            }
            catch (Exception ex)
            {
                // A failure here stops the remaining reports, but the end message and ThreadEnded
                // still follow.
                OnLog("Wystąpiła sytuacja wyjątkowa [{0}].", ex.Message);
            }

            OnLog("Koniec procesu przetwarzania danych.");
            OnThreadEnded();
        }

        /// <summary>
        /// Same sequence as ExecuteAsyncNkw, but using KrsDocument report names and the KrsDocument
        /// type.
        /// </summary>
        public void ExecuteAsyncKrs(DirectoryInfo pdfKrsDirectoryInfo, List<PdfReport> pdfReports)
        {
            if (!pdfKrsDirectoryInfo.Exists)
            {
                OnLog("Katalog [{0}] nie istnieje.", pdfKrsDirectoryInfo.FullName);
                OnLog("Proces przetwarzania danych nie zostanie uruchomiony.");
                OnThreadEnded();
                return;
            }

            OnLog("Usunięcie historycznych wersji raportów.");
            // Stale KRS report files are removed before any parsing starts.
            var files = KrsDocument.GetReports().Select(r => r.FileName);
            try
            {
                foreach (var file in files)
                {
                    var path = Path.Combine(pdfKrsDirectoryInfo.FullName, file);
                    if (File.Exists(path))
                        File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                OnLog("Wystąpiła sytuacja wyjątkowa [{0}].", ex.Message);
                OnLog("Proces przetwarzania danych nie zostanie uruchomiony.");
                OnThreadEnded();
                return;
            }

            OnLog("Start procesu przetwarzania danych z katalogu [{0}].", pdfKrsDirectoryInfo.FullName);

            // As in the NKW run, Ids must be unique or Add throws before any file is read.
            var reports = new Dictionary<String, List<String>>();
            foreach (var pdfReport in pdfReports)
                reports.Add(pdfReport.Id, new List<String>() { pdfReport.GetHeader() });

            var pdfFiles = pdfKrsDirectoryInfo.GetFiles("*.pdf");
            foreach (var file in pdfFiles)
            {
                try
                {
                    OnLog("Rozpoczęto przetwarzanie danych ze zbioru danych [{0}].", file.Name);

                    var controller = new MivoVo.Document.Pdf.Controller();
                    // Files not recognised as KrsDocument are logged and skipped without touching
                    // the reports.
                    var pdfDocument = controller.GetDocument(file, PdfDocumentType.KrsDocument) as KrsDocument;
                    if (pdfDocument == null)
                        OnLog("Zbiór danych [{0}] nie został rozpoznany jako PDF KRS. Zbiór danych zostanie pominięty.", file.Name);
                    else
                    {
                        foreach (var pdfReport in pdfReports)
                        {
                            reports[pdfReport.Id].AddRange(pdfReport.GetReport(pdfDocument));
                        }
                    }

                    OnLog("Zakończono przetwarzanie danych ze zbioru danych [{0}].", file.Name);
                }
                catch (ThreadAbortException)
                {
                    // As in the NKW run, the abort is rethrown after this message and the run ends
                    // without writing reports.
                    OnLog("Proces przetwarzania został przerwany.");
                }
                catch (Exception ex)
                {
                    OnLog("Wystąpiła sytuacja wyjątkowa [{0}]. Zbiór danych zostanie pominięty.", ex.Message);
                    OnLog("Szczegóły sytucji wyjątkowej:\r\n{0}", ex.StackTrace);
                }
            }
            
            OnLog("Generowanie raportów.");
            try
            {
                foreach (var pdfReport in pdfReports)
                {
                    var path = Path.Combine(pdfKrsDirectoryInfo.FullName, pdfReport.FileName);
                    if (File.Exists(path))
                        File.Delete(path);
                    // Uses the same code page 1250 encoding as the NKW reports.
                    File.WriteAllLines(path, reports[pdfReport.Id], Encoding.GetEncoding(1250));
                }
            }
            catch (Exception ex)
            {
                OnLog("Wystąpiła sytuacja wyjątkowa [{0}].", ex.Message);
            }

            OnLog("Koniec procesu przetwarzania danych.");
            OnThreadEnded();
        }

        private void OnThreadEnded()
        {
            // The null check skips raising the event when nobody has subscribed.
            if (ThreadEnded != null)
                ThreadEnded();
        }

        private void OnLog(String message)
        {
            // Each message gets a local-time stamp in yyyy-MM-dd HH:mm:ss form, then " - ", then
            // the text.
            if (Log != null)
                Log(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - " + message);
        }

        private void OnLog(String message, String parameter)
        {
            // The message acts as a composite format string, so a literal brace in it would make
            // String.Format throw.
            OnLog(String.Format(message, parameter));
        }

        private void OnLog(String message, String parameter1, String parameter2)
        {
            OnLog(String.Format(message, parameter1, parameter2));
        }

        #endregion
        #endregion

    }

    #endregion

}
