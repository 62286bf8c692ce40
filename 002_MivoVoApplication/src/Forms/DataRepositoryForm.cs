/*
 * Main window that ties menu commands to two controllers and reports their progress back to the
 * user. The form implements the status, progress, log and list-view interfaces itself and passes
 * itself to DataRepositoryController calls, which report back through these methods. On load,
 * panels are handed over, saved control state is restored, the document list is filled and one
 * menu item is added per predefined query; closing saves the control state again. NKW and KRS
 * directory operations run through ApplicationController, whose Log event is forwarded to the log
 * box.
 */
using MivoVo.Application.Controllers;
using MivoVo.Application.Controls;
using MivoVo.Application.Infos;
using MivoVo.Common.Infos;
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models;
using MivoVo.Document.Krs;
using MivoVo.Document.Nkw;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MivoVo.Application
{
    /// <summary>
    /// Okno główne: lista dokumentów projektu, przybornik otwartych kontrolek, panel akcji, dziennik
    /// i polecenia kontrolerów.
    /// </summary>
    public partial class DataRepositoryForm : Form, IInfo, IProgressBar, MivoVo.Common.Interfaces.ILog, IObjectListView
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DataRepositoryController _controller;
        /// <summary>
        /// Owned by this form and used only for the NKW and KRS operations and for aborting them;
        /// its Log event is subscribed in the constructor.
        /// </summary>
        private readonly ApplicationController _applicationController = new ApplicationController();
        /// <summary>
        /// Created on the first search command and reused afterwards, so later searches show the
        /// same control instead of building a new one.
        /// </summary>
        private SearchControl _searchControl = null;

        public DataRepositoryForm(DataRepositoryController controller, DataRepositoryMode mode)
        {
            InitializeComponent();
            _controller = controller;
            // For example, a base title "Repo" and project "P1" give "Repo - P1"; demo modes
            // append a suffix.
            Text = $"{Text} - {controller.GetProjectName()}";
            if (mode == DataRepositoryMode.OfflineDemo || mode == DataRepositoryMode.OnlineDemo)
                Text += " (wersja demonstracyjna)";
            // Zdarzenie przychodzi z wątku przetwarzania.
            _applicationController.Log += message => this.PerformSafely(() => Log(message));
        }

        private void DataRepositoryForm_Load(object sender, EventArgs e)
        {
            // Order: panels first, then saved control state, then the document list.
            _controller.SetPanels(pAction, pAdditional);
            _controller.LoadControlInfosState();
            RefreshObjectListView();
            // A failure while reading predefined queries is only logged; items added before the
            // failure stay in the menu and the window still opens.
            try
            {
                foreach (var predefinedQueryInfo in _controller.GetPredefinedQueriesInfo())
                {
                    var item = tsmiPredefinedQueries.DropDownItems.Add(predefinedQueryInfo.QueryName);
                    // The Tag carries the query info that tsmiPredefinedQuery_Click reads back
                    // from the clicked item.
                    item.Tag = predefinedQueryInfo;
                    item.Click += tsmiPredefinedQuery_Click;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        private void DataRepositoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A save failure is only logged, and closing goes ahead.
            try
            {
                _controller.SaveControlInfosState();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        #region Implementation of IInfo, IProgressBar, ILog, IObjectListView

        public void ShowError(string message)
        {
            DataRepositoryController.ShowError(message);
        }

        public void ShowInfo(string info)
        {
            // CRLF pairs become spaces so a multi-line message fits the one-line status label; a
            // null message leaves the label text null.
            tsslInfo.Text = info?.Replace("\r\n", " ");
            ssMain.Refresh();
        }

        public void HideInfo()
        {
            tsslInfo.Text = "";
            ssMain.Refresh();
        }

        public void ShowProgressBar(int maximum)
        {
            // The menu stays disabled until HideProgressBar re-enables it, so every
            // ShowProgressBar needs a matching HideProgressBar.
            msMain.Enabled = false;
            tspbProgress.Maximum = maximum;
            tspbProgress.Value = 0;
            tspbProgress.Visible = true;
            ssMain.Refresh();
        }

        public void SetProgressBarValue(string message, int value)
        {
            // Values above the maximum are capped: with Maximum 10, a value of 12 shows as 10.
            tspbProgress.Value = Math.Min(value, tspbProgress.Maximum);
            tsslInfo.Text = message;
            ssMain.Refresh();
        }

        public void HideProgressBar()
        {
            tspbProgress.Visible = false;
            tsslInfo.Text = "";
            msMain.Enabled = true;
            ssMain.Refresh();
        }

        public void Log(string message)
        {
            // Refresh repaints the log at once, so each line shows as soon as it is appended.
            txtLog.AppendText(message + Environment.NewLine);
            txtLog.Refresh();
        }

        public void RefreshObjectListView()
        {
            // The list gets a snapshot copy and does not follow later document changes until this
            // method is called again.
            olvDocuments.Objects = _controller.GetDocuments().ToList();
            olvDocuments.Refresh();
        }

        #endregion

        private DocumentItem SelectedDocument
        {
            // Null when no row is selected or the row object is not a DocumentItem; the handlers
            // below then do nothing.
            get { return olvDocuments.SelectedItem?.RowObject as DocumentItem; }
        }

        /// <summary>
        /// Null, gdy nie wybrano katalogu; pod Mono dialog zwraca też OK z pustą ścieżką.
        /// </summary>
        private string SelectFolder(string description)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = description;
                // Null on cancel and on an OK with an empty path.
                return folderBrowserDialog.ShowDialog(this) == DialogResult.OK && !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath) ? folderBrowserDialog.SelectedPath : null;
            }
        }

        private void tsmiImport_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Dokumenty PDF (*.pdf)|*.pdf|Wszystkie pliki (*.*)|*.*";
                openFileDialog.Multiselect = true;
                openFileDialog.Title = "Import dokumentów";
                if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The form itself is passed three times as the callback targets; unlike delete,
                // this call is not wrapped in a try/catch here.
                _controller.ProcessFiles(openFileDialog.FileNames, this, this, this);
            }
        }

        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            var documentItem = SelectedDocument;
            if (documentItem == null)
                return;
            // ActionInfo turns the selected document into the object name and id that
            // ShowBusinessControl opens.
            var actionInfo = ActionInfo.GetActionInfo(documentItem);
            _controller.ShowBusinessControl(actionInfo.ObjectName, actionInfo.Id);
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            var documentItem = SelectedDocument;
            if (documentItem == null)
                return;
            // Only an explicit Yes goes on to delete.
            if (MessageBox.Show(this, $"Czy usunąć dokument {documentItem.DocumentType} o numerze {documentItem.DocumentNumber}?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                // Errors are logged and also shown in a message box.
                _controller.DeleteDocument(documentItem, this, this);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                ShowError(ex.Message);
            }
        }

        private void tsmiSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Created lazily with the action panel as its host.
                if (_searchControl == null)
                    _searchControl = new SearchControl(_controller, pAction);
                _searchControl.ShowControl();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                ShowError(ex.Message);
            }
        }

        private void tsmiPredefinedQuery_Click(object sender, EventArgs e)
        {
            // The clicked item's Tag holds the query; an item without a PredefinedQueryInfo tag is
            // ignored.
            var predefinedQueryInfo = (sender as ToolStripItem)?.Tag as PredefinedQueryInfo;
            if (predefinedQueryInfo == null)
                return;
            try
            {
                // Unlike search, each click builds a new query control; it is then registered and
                // made active, after an active tab is ensured.
                var predefinedQueryControl = new PredefinedQueryControl(predefinedQueryInfo, _controller, pAction);
                _controller.EnsureActiveTab();
                _controller.AddControlInfo(predefinedQueryControl);
                _controller.SetActiveControlInfo(predefinedQueryControl);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                ShowError(ex.Message);
            }
        }

        private void tsmiExportCsv_Click(object sender, EventArgs e)
        {
            var exportPath = SelectFolder("Katalog, do którego zostaną zapisane raporty CSV");
            // A null path means the folder dialog was cancelled, so no export runs.
            if (exportPath != null)
                _controller.ExportToCsv(exportPath, this);
        }

        private void tsmiExportIBase_Click(object sender, EventArgs e)
        {
            try
            {
                var parameters = _controller.CreateIBaseDatabase(this);
                // A null result from CreateIBaseDatabase skips the export.
                if (parameters != null)
                    _controller.ExportToIBase(parameters, this);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                ShowError(ex.Message);
            }
        }

        private void tsmiReportNkw_Click(object sender, EventArgs e)
        {
            var path = SelectFolder("Katalog z dokumentami PDF NKW");
            // Runs through ApplicationController, so its messages arrive through the Log event
            // rather than the progress bar.
            if (path != null)
                _applicationController.ExecuteOperationNkw(new DirectoryInfo(path), NkwDocument.GetReports());
        }

        private void tsmiReportKrs_Click(object sender, EventArgs e)
        {
            var path = SelectFolder("Katalog z dokumentami PDF KRS");
            if (path != null)
                _applicationController.ExecuteOperationKrs(new DirectoryInfo(path), KrsDocument.GetReports());
        }

        private void tsmiAbort_Click(object sender, EventArgs e)
        {
            // Aborts only the ApplicationController operation, that is an NKW or KRS run, and does
            // not touch DataRepositoryController work.
            _applicationController.AbortOperation();
        }

        private void tsmiClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves the control state.
            Close();
        }
    }
}
