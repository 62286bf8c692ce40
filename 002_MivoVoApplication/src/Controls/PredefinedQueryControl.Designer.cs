namespace MivoVo.Application.Controls
{
  partial class PredefinedQueryControl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lResults = new System.Windows.Forms.Label();
      this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.pParameters = new System.Windows.Forms.Panel();
      this.cmdExecute = new System.Windows.Forms.Label();
      this.dlvResults = new BrightIdeasSoftware.DataListView();
      this.lInfo = new System.Windows.Forms.Label();
      this.pInfo = new System.Windows.Forms.Panel();
      this.btnActions = new System.Windows.Forms.Button();
      this.cmsObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.tsmiShowGroups = new System.Windows.Forms.ToolStripMenuItem();
      this.tsmiDataExport = new System.Windows.Forms.ToolStripMenuItem();
      this.tsmiPdfDataExport = new System.Windows.Forms.ToolStripMenuItem();
      this.tsmiDataExportToMdb = new System.Windows.Forms.ToolStripMenuItem();
      this.pParameters.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dlvResults)).BeginInit();
      this.pInfo.SuspendLayout();
      this.cmsObjects.SuspendLayout();
      this.SuspendLayout();
      // 
      // lResults
      // 
      this.lResults.AutoSize = true;
      this.lResults.Location = new System.Drawing.Point(3, 68);
      this.lResults.Name = "lResults";
      this.lResults.Size = new System.Drawing.Size(88, 13);
      this.lResults.TabIndex = 2;
      this.lResults.Text = "Wynik zapytania:";
      // 
      // cmsActions
      // 
      this.cmsActions.Name = "cmsActions";
      this.cmsActions.Size = new System.Drawing.Size(61, 4);
      // 
      // pParameters
      // 
      this.pParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pParameters.Controls.Add(this.cmdExecute);
      this.pParameters.Location = new System.Drawing.Point(0, 0);
      this.pParameters.Name = "pParameters";
      this.pParameters.Size = new System.Drawing.Size(915, 65);
      this.pParameters.TabIndex = 13;
      // 
      // cmdExecute
      // 
      this.cmdExecute.AutoSize = true;
      this.cmdExecute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.cmdExecute.ForeColor = System.Drawing.Color.DarkRed;
      this.cmdExecute.Location = new System.Drawing.Point(568, 39);
      this.cmdExecute.Name = "cmdExecute";
      this.cmdExecute.Size = new System.Drawing.Size(140, 13);
      this.cmdExecute.TabIndex = 4;
      this.cmdExecute.Text = "Uruchom zapytanie >>>";
      this.cmdExecute.Click += new System.EventHandler(this.cmdExecute_Click);
      // 
      // dlvResults
      // 
      this.dlvResults.AllowColumnReorder = true;
      this.dlvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dlvResults.CellEditUseWholeCell = false;
      this.dlvResults.Cursor = System.Windows.Forms.Cursors.Default;
      this.dlvResults.DataSource = null;
      this.dlvResults.FullRowSelect = true;
      this.dlvResults.HideSelection = false;
      this.dlvResults.IncludeColumnHeadersInCopy = true;
      this.dlvResults.Location = new System.Drawing.Point(3, 84);
      this.dlvResults.Name = "dlvResults";
      this.dlvResults.ShowItemCountOnGroups = true;
      this.dlvResults.Size = new System.Drawing.Size(912, 421);
      this.dlvResults.TabIndex = 1;
      this.dlvResults.UseCompatibleStateImageBehavior = false;
      this.dlvResults.UseFilterIndicator = true;
      this.dlvResults.UseFiltering = true;
      this.dlvResults.UseHotItem = true;
      this.dlvResults.UseTranslucentHotItem = true;
      this.dlvResults.View = System.Windows.Forms.View.Details;
      this.dlvResults.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.dlvResults_CellToolTipShowing);
      this.dlvResults.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.dlvResults_ItemSelectionChanged);
      this.dlvResults.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dlvResults_MouseClick);
      // 
      // lInfo
      // 
      this.lInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lInfo.BackColor = System.Drawing.Color.Transparent;
      this.lInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.lInfo.Location = new System.Drawing.Point(0, 0);
      this.lInfo.Name = "lInfo";
      this.lInfo.Size = new System.Drawing.Size(918, 508);
      this.lInfo.TabIndex = 0;
      this.lInfo.Text = "Trwa wyszukiwanie obiektów.\r\nProszę czekać.";
      this.lInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // pInfo
      // 
      this.pInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pInfo.Controls.Add(this.lInfo);
      this.pInfo.Location = new System.Drawing.Point(0, 0);
      this.pInfo.Name = "pInfo";
      this.pInfo.Size = new System.Drawing.Size(918, 508);
      this.pInfo.TabIndex = 12;
      this.pInfo.Visible = false;
      // 
      // btnActions
      // 
      this.btnActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnActions.BackColor = System.Drawing.Color.White;
      this.btnActions.Location = new System.Drawing.Point(892, 61);
      this.btnActions.Name = "btnActions";
      this.btnActions.Size = new System.Drawing.Size(24, 22);
      this.btnActions.TabIndex = 14;
      this.btnActions.Text = "...";
      this.btnActions.UseVisualStyleBackColor = false;
      this.btnActions.Visible = false;
      this.btnActions.Click += new System.EventHandler(this.btnActions_Click);
      // 
      // cmsObjects
      // 
      this.cmsObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShowGroups,
            this.tsmiDataExport,
            this.tsmiPdfDataExport,
            this.tsmiDataExportToMdb});
      this.cmsObjects.Name = "cmsObjects";
      this.cmsObjects.Size = new System.Drawing.Size(247, 92);
      // 
      // tsmiShowGroups
      // 
      this.tsmiShowGroups.Checked = true;
      this.tsmiShowGroups.CheckState = System.Windows.Forms.CheckState.Checked;
      this.tsmiShowGroups.Name = "tsmiShowGroups";
      this.tsmiShowGroups.Size = new System.Drawing.Size(246, 22);
      this.tsmiShowGroups.Text = "Pokazuj grupy";
      this.tsmiShowGroups.Click += new System.EventHandler(this.tsmiShowGroups_Click);
      // 
      // tsmiDataExport
      // 
      this.tsmiDataExport.Name = "tsmiDataExport";
      this.tsmiDataExport.Size = new System.Drawing.Size(246, 22);
      this.tsmiDataExport.Text = "Eksport danych w formacie CSV";
      this.tsmiDataExport.Click += new System.EventHandler(this.tsmiDataExport_Click);
      // 
      // tsmiPdfDataExport
      // 
      this.tsmiPdfDataExport.Name = "tsmiPdfDataExport";
      this.tsmiPdfDataExport.Size = new System.Drawing.Size(246, 22);
      this.tsmiPdfDataExport.Text = "Eksport danych w formacie PDF";
      this.tsmiPdfDataExport.Click += new System.EventHandler(this.tsmiPdfDataExport_Click);
      // 
      // tsmiDataExportToMdb
      // 
      this.tsmiDataExportToMdb.Name = "tsmiDataExportToMdb";
      this.tsmiDataExportToMdb.Size = new System.Drawing.Size(246, 22);
      this.tsmiDataExportToMdb.Text = "Eksport danych w formacie MDB";
      this.tsmiDataExportToMdb.Click += new System.EventHandler(this.tsmiDataExportToMdb_Click);
      // 
      // PredefinedQueryControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnActions);
      this.Controls.Add(this.dlvResults);
      this.Controls.Add(this.lResults);
      this.Controls.Add(this.pParameters);
      this.Controls.Add(this.pInfo);
      this.Name = "PredefinedQueryControl";
      this.Size = new System.Drawing.Size(918, 508);
      this.Controls.SetChildIndex(this.pInfo, 0);
      this.Controls.SetChildIndex(this.pParameters, 0);
      this.Controls.SetChildIndex(this.lResults, 0);
      this.Controls.SetChildIndex(this.dlvResults, 0);
      this.Controls.SetChildIndex(this.btnActions, 0);
      this.pParameters.ResumeLayout(false);
      this.pParameters.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dlvResults)).EndInit();
      this.pInfo.ResumeLayout(false);
      this.cmsObjects.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label lResults;
    private System.Windows.Forms.ContextMenuStrip cmsActions;
    private System.Windows.Forms.Panel pParameters;
    private System.Windows.Forms.Label cmdExecute;
    private BrightIdeasSoftware.DataListView dlvResults;
    private System.Windows.Forms.Label lInfo;
    private System.Windows.Forms.Panel pInfo;
    private System.Windows.Forms.Button btnActions;
    private System.Windows.Forms.ContextMenuStrip cmsObjects;
    private System.Windows.Forms.ToolStripMenuItem tsmiShowGroups;
    private System.Windows.Forms.ToolStripMenuItem tsmiDataExport;
    private System.Windows.Forms.ToolStripMenuItem tsmiPdfDataExport;
    private System.Windows.Forms.ToolStripMenuItem tsmiDataExportToMdb;
  }
}
