namespace MivoVo.Application
{
    partial class DataRepositoryForm
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.tsmiDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tssDocuments = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQueries = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPredefinedQueries = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportIBase = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReports = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReportNkw = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReportKrs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbort = new System.Windows.Forms.ToolStripMenuItem();
            this.ssMain = new System.Windows.Forms.StatusStrip();
            this.tsslInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspbProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.tcLeft = new System.Windows.Forms.TabControl();
            this.tpDocuments = new System.Windows.Forms.TabPage();
            this.olvDocuments = new BrightIdeasSoftware.ObjectListView();
            this.olvcDocumentType = new BrightIdeasSoftware.OLVColumn();
            this.olvcDocumentNumber = new BrightIdeasSoftware.OLVColumn();
            this.olvcDocumentDate = new BrightIdeasSoftware.OLVColumn();
            this.olvcFileName = new BrightIdeasSoftware.OLVColumn();
            this.olvcUpdateDate = new BrightIdeasSoftware.OLVColumn();
            this.tpToolbox = new System.Windows.Forms.TabPage();
            this.pAdditional = new System.Windows.Forms.Panel();
            this.scRight = new System.Windows.Forms.SplitContainer();
            this.pAction = new System.Windows.Forms.Panel();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.msMain.SuspendLayout();
            this.ssMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.tcLeft.SuspendLayout();
            this.tpDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvDocuments)).BeginInit();
            this.tpToolbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scRight)).BeginInit();
            this.scRight.Panel1.SuspendLayout();
            this.scRight.Panel2.SuspendLayout();
            this.scRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDocuments,
            this.tsmiQueries,
            this.tsmiExport,
            this.tsmiReports});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(1264, 24);
            this.msMain.TabIndex = 0;
            // 
            // tsmiDocuments
            // 
            this.tsmiDocuments.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiImport,
            this.tsmiOpen,
            this.tsmiDelete,
            this.tssDocuments,
            this.tsmiClose});
            this.tsmiDocuments.Name = "tsmiDocuments";
            this.tsmiDocuments.Text = "Dokumenty";
            // 
            // tsmiImport
            // 
            this.tsmiImport.Name = "tsmiImport";
            this.tsmiImport.Text = "Importuj dokumenty PDF...";
            this.tsmiImport.Click += new System.EventHandler(this.tsmiImport_Click);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.Text = "Otwórz dokument";
            this.tsmiOpen.Click += new System.EventHandler(this.tsmiOpen_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Text = "Usuń dokument";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // tssDocuments
            // 
            this.tssDocuments.Name = "tssDocuments";
            // 
            // tsmiClose
            // 
            this.tsmiClose.Name = "tsmiClose";
            this.tsmiClose.Text = "Zamknij projekt";
            this.tsmiClose.Click += new System.EventHandler(this.tsmiClose_Click);
            // 
            // tsmiQueries
            // 
            this.tsmiQueries.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSearch,
            this.tsmiPredefinedQueries});
            this.tsmiQueries.Name = "tsmiQueries";
            this.tsmiQueries.Text = "Wyszukiwanie";
            // 
            // tsmiSearch
            // 
            this.tsmiSearch.Name = "tsmiSearch";
            this.tsmiSearch.Text = "Wyszukaj...";
            this.tsmiSearch.Click += new System.EventHandler(this.tsmiSearch_Click);
            // 
            // tsmiPredefinedQueries
            // 
            this.tsmiPredefinedQueries.Name = "tsmiPredefinedQueries";
            this.tsmiPredefinedQueries.Text = "Zapytania predefiniowane";
            // 
            // tsmiExport
            // 
            this.tsmiExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExportCsv,
            this.tsmiExportIBase});
            this.tsmiExport.Name = "tsmiExport";
            this.tsmiExport.Text = "Eksport";
            // 
            // tsmiExportCsv
            // 
            this.tsmiExportCsv.Name = "tsmiExportCsv";
            this.tsmiExportCsv.Text = "Raporty CSV...";
            this.tsmiExportCsv.Click += new System.EventHandler(this.tsmiExportCsv_Click);
            // 
            // tsmiExportIBase
            // 
            this.tsmiExportIBase.Name = "tsmiExportIBase";
            this.tsmiExportIBase.Text = "Eksport do iBase...";
            this.tsmiExportIBase.Click += new System.EventHandler(this.tsmiExportIBase_Click);
            // 
            // tsmiReports
            // 
            this.tsmiReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiReportNkw,
            this.tsmiReportKrs,
            this.tsmiAbort});
            this.tsmiReports.Name = "tsmiReports";
            this.tsmiReports.Text = "Raporty z katalogu";
            // 
            // tsmiReportNkw
            // 
            this.tsmiReportNkw.Name = "tsmiReportNkw";
            this.tsmiReportNkw.Text = "Raporty NKW z katalogu PDF...";
            this.tsmiReportNkw.Click += new System.EventHandler(this.tsmiReportNkw_Click);
            // 
            // tsmiReportKrs
            // 
            this.tsmiReportKrs.Name = "tsmiReportKrs";
            this.tsmiReportKrs.Text = "Raporty KRS z katalogu PDF...";
            this.tsmiReportKrs.Click += new System.EventHandler(this.tsmiReportKrs_Click);
            // 
            // tsmiAbort
            // 
            this.tsmiAbort.Name = "tsmiAbort";
            this.tsmiAbort.Text = "Przerwij przetwarzanie";
            this.tsmiAbort.Click += new System.EventHandler(this.tsmiAbort_Click);
            // 
            // ssMain
            // 
            this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslInfo,
            this.tspbProgress});
            this.ssMain.Location = new System.Drawing.Point(0, 659);
            this.ssMain.Name = "ssMain";
            this.ssMain.Size = new System.Drawing.Size(1264, 22);
            this.ssMain.TabIndex = 2;
            // 
            // tsslInfo
            // 
            this.tsslInfo.Name = "tsslInfo";
            this.tsslInfo.Spring = true;
            this.tsslInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tspbProgress
            // 
            this.tspbProgress.Name = "tspbProgress";
            this.tspbProgress.Size = new System.Drawing.Size(200, 16);
            this.tspbProgress.Visible = false;
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 24);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.tcLeft);
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.scRight);
            this.scMain.Size = new System.Drawing.Size(1264, 635);
            this.scMain.SplitterDistance = 300;
            this.scMain.TabIndex = 1;
            // 
            // tcLeft
            // 
            this.tcLeft.Controls.Add(this.tpDocuments);
            this.tcLeft.Controls.Add(this.tpToolbox);
            this.tcLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcLeft.Location = new System.Drawing.Point(0, 0);
            this.tcLeft.Name = "tcLeft";
            this.tcLeft.SelectedIndex = 0;
            this.tcLeft.Size = new System.Drawing.Size(330, 635);
            this.tcLeft.TabIndex = 0;
            // 
            // tpDocuments
            // 
            this.tpDocuments.Controls.Add(this.olvDocuments);
            this.tpDocuments.Location = new System.Drawing.Point(4, 22);
            this.tpDocuments.Name = "tpDocuments";
            this.tpDocuments.Size = new System.Drawing.Size(322, 609);
            this.tpDocuments.TabIndex = 0;
            this.tpDocuments.Text = "Dokumenty";
            this.tpDocuments.UseVisualStyleBackColor = true;
            // 
            // olvDocuments
            // 
            this.olvDocuments.AllColumns.Add(this.olvcDocumentType);
            this.olvDocuments.AllColumns.Add(this.olvcDocumentNumber);
            this.olvDocuments.AllColumns.Add(this.olvcDocumentDate);
            this.olvDocuments.AllColumns.Add(this.olvcFileName);
            this.olvDocuments.AllColumns.Add(this.olvcUpdateDate);
            this.olvDocuments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvcDocumentType,
            this.olvcDocumentNumber,
            this.olvcDocumentDate,
            this.olvcFileName,
            this.olvcUpdateDate});
            this.olvDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvDocuments.FullRowSelect = true;
            this.olvDocuments.HideSelection = false;
            this.olvDocuments.Location = new System.Drawing.Point(0, 0);
            this.olvDocuments.MultiSelect = false;
            this.olvDocuments.Name = "olvDocuments";
            this.olvDocuments.ShowGroups = false;
            this.olvDocuments.Size = new System.Drawing.Size(322, 609);
            this.olvDocuments.TabIndex = 0;
            this.olvDocuments.UseCompatibleStateImageBehavior = false;
            this.olvDocuments.View = System.Windows.Forms.View.Details;
            this.olvDocuments.DoubleClick += new System.EventHandler(this.tsmiOpen_Click);
            // 
            // olvcDocumentType
            // 
            this.olvcDocumentType.AspectName = "DocumentType";
            this.olvcDocumentType.Text = "Typ";
            this.olvcDocumentType.Width = 45;
            // 
            // olvcDocumentNumber
            // 
            this.olvcDocumentNumber.AspectName = "DocumentNumber";
            this.olvcDocumentNumber.Text = "Numer";
            this.olvcDocumentNumber.Width = 130;
            // 
            // olvcDocumentDate
            // 
            this.olvcDocumentDate.AspectName = "DocumentDate";
            this.olvcDocumentDate.AspectToStringFormat = "{0:yyyy-MM-dd HH:mm:ss}";
            this.olvcDocumentDate.Text = "Data dokumentu";
            this.olvcDocumentDate.Width = 120;
            // 
            // olvcFileName
            // 
            this.olvcFileName.AspectName = "FileName";
            this.olvcFileName.Text = "Plik";
            this.olvcFileName.Width = 160;
            // 
            // olvcUpdateDate
            // 
            this.olvcUpdateDate.AspectName = "UpdateDate";
            this.olvcUpdateDate.AspectToStringFormat = "{0:yyyy-MM-dd HH:mm:ss}";
            this.olvcUpdateDate.Text = "Data importu";
            this.olvcUpdateDate.Width = 120;
            // 
            // tpToolbox
            // 
            this.tpToolbox.Controls.Add(this.pAdditional);
            this.tpToolbox.Location = new System.Drawing.Point(4, 22);
            this.tpToolbox.Name = "tpToolbox";
            this.tpToolbox.Size = new System.Drawing.Size(322, 609);
            this.tpToolbox.TabIndex = 1;
            this.tpToolbox.Text = "Przybornik";
            this.tpToolbox.UseVisualStyleBackColor = true;
            // 
            // pAdditional
            // 
            this.pAdditional.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pAdditional.Location = new System.Drawing.Point(0, 0);
            this.pAdditional.Name = "pAdditional";
            this.pAdditional.Size = new System.Drawing.Size(322, 609);
            this.pAdditional.TabIndex = 0;
            // 
            // scRight
            // 
            this.scRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scRight.Location = new System.Drawing.Point(0, 0);
            this.scRight.Name = "scRight";
            this.scRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scRight.Panel1
            // 
            this.scRight.Panel1.Controls.Add(this.pAction);
            // 
            // scRight.Panel2
            // 
            this.scRight.Panel2.Controls.Add(this.txtLog);
            this.scRight.Size = new System.Drawing.Size(930, 635);
            this.scRight.SplitterDistance = 440;
            this.scRight.TabIndex = 0;
            // 
            // pAction
            // 
            this.pAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pAction.Location = new System.Drawing.Point(0, 0);
            this.pAction.Name = "pAction";
            this.pAction.Size = new System.Drawing.Size(930, 520);
            this.pAction.TabIndex = 0;
            // 
            // txtLog
            // 
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLog.Location = new System.Drawing.Point(0, 0);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(930, 111);
            this.txtLog.TabIndex = 0;
            // 
            // DataRepositoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "DataRepositoryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Repozytorium danych KRS, NKW i MSiG";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataRepositoryForm_FormClosing);
            this.Load += new System.EventHandler(this.DataRepositoryForm_Load);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.tcLeft.ResumeLayout(false);
            this.tpDocuments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvDocuments)).EndInit();
            this.tpToolbox.ResumeLayout(false);
            this.scRight.Panel1.ResumeLayout(false);
            this.scRight.Panel2.ResumeLayout(false);
            this.scRight.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scRight)).EndInit();
            this.scRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiDocuments;
        private System.Windows.Forms.ToolStripMenuItem tsmiImport;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripSeparator tssDocuments;
        private System.Windows.Forms.ToolStripMenuItem tsmiClose;
        private System.Windows.Forms.ToolStripMenuItem tsmiQueries;
        private System.Windows.Forms.ToolStripMenuItem tsmiSearch;
        private System.Windows.Forms.ToolStripMenuItem tsmiPredefinedQueries;
        private System.Windows.Forms.ToolStripMenuItem tsmiExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiExportCsv;
        private System.Windows.Forms.ToolStripMenuItem tsmiExportIBase;
        private System.Windows.Forms.ToolStripMenuItem tsmiReports;
        private System.Windows.Forms.ToolStripMenuItem tsmiReportNkw;
        private System.Windows.Forms.ToolStripMenuItem tsmiReportKrs;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbort;
        private System.Windows.Forms.StatusStrip ssMain;
        private System.Windows.Forms.ToolStripStatusLabel tsslInfo;
        private System.Windows.Forms.ToolStripProgressBar tspbProgress;
        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.TabControl tcLeft;
        private System.Windows.Forms.TabPage tpDocuments;
        private BrightIdeasSoftware.ObjectListView olvDocuments;
        private BrightIdeasSoftware.OLVColumn olvcDocumentType;
        private BrightIdeasSoftware.OLVColumn olvcDocumentNumber;
        private BrightIdeasSoftware.OLVColumn olvcDocumentDate;
        private BrightIdeasSoftware.OLVColumn olvcFileName;
        private BrightIdeasSoftware.OLVColumn olvcUpdateDate;
        private System.Windows.Forms.TabPage tpToolbox;
        private System.Windows.Forms.Panel pAdditional;
        private System.Windows.Forms.SplitContainer scRight;
        private System.Windows.Forms.Panel pAction;
        private System.Windows.Forms.TextBox txtLog;
    }
}
