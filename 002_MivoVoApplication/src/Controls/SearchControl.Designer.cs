using System.Windows.Forms;
using BrightIdeasSoftware;
namespace MivoVo.Application.Controls
{
    partial class SearchControl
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

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnActions = new System.Windows.Forms.Button();
            this.olvResults = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.cmsObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiQueries = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiKRS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiKW = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMSiG = new System.Windows.Forms.ToolStripMenuItem();
            this.tDelay = new System.Windows.Forms.Timer(this.components);
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lInfo = new System.Windows.Forms.Label();
            this.pInfo = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.olvResults)).BeginInit();
            this.cmsObjects.SuspendLayout();
            this.pInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnActions
            // 
            this.btnActions.BackColor = System.Drawing.Color.White;
            this.btnActions.Location = new System.Drawing.Point(389, 20);
            this.btnActions.Name = "btnActions";
            this.btnActions.Size = new System.Drawing.Size(24, 22);
            this.btnActions.TabIndex = 4;
            this.btnActions.Text = "...";
            this.btnActions.UseVisualStyleBackColor = false;
            this.btnActions.Click += new System.EventHandler(this.btnActions_Click);
            // 
            // olvResults
            // 
            this.olvResults.AllColumns.Add(this.olvColumn1);
            this.olvResults.AllColumns.Add(this.olvColumn2);
            this.olvResults.AllColumns.Add(this.olvColumn3);
            this.olvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olvResults.CellEditUseWholeCell = false;
            this.olvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn3});
            this.olvResults.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvResults.FullRowSelect = true;
            this.olvResults.GroupWithItemCountFormat = "";
            this.olvResults.GroupWithItemCountSingularFormat = "";
            this.olvResults.HeaderWordWrap = true;
            this.olvResults.HideSelection = false;
            this.olvResults.IncludeColumnHeadersInCopy = true;
            this.olvResults.IncludeHiddenColumnsInDataTransfer = true;
            this.olvResults.Location = new System.Drawing.Point(3, 60);
            this.olvResults.Name = "olvResults";
            this.olvResults.OverlayImage.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.olvResults.OverlayImage.ShrinkToWidth = true;
            this.olvResults.ShowItemCountOnGroups = true;
            this.olvResults.Size = new System.Drawing.Size(912, 445);
            this.olvResults.SortGroupItemsByPrimaryColumn = false;
            this.olvResults.TabIndex = 3;
            this.olvResults.UseCompatibleStateImageBehavior = false;
            this.olvResults.UseFiltering = true;
            this.olvResults.UseHotItem = true;
            this.olvResults.UseTranslucentHotItem = true;
            this.olvResults.View = System.Windows.Forms.View.Details;
            this.olvResults.MouseClick += new System.Windows.Forms.MouseEventHandler(this.olvResults_MouseClick);
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "ResultPhrase";
            this.olvColumn1.Groupable = false;
            this.olvColumn1.Text = "Wyszukana fraza";
            this.olvColumn1.Width = 600;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "ObjectType";
            this.olvColumn2.DisplayIndex = 2;
            this.olvColumn2.IsVisible = false;
            this.olvColumn2.Text = "Typ obiektu";
            this.olvColumn2.Width = 161;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "ObjectDetails";
            this.olvColumn3.FillsFreeSpace = true;
            this.olvColumn3.Groupable = false;
            this.olvColumn3.Text = "Dodatkowe informacje";
            this.olvColumn3.Width = 337;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Wynik wyszukiwania:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Wyszukaj frazę:";
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(3, 21);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(383, 20);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // cmsObjects
            // 
            this.cmsObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiQueries,
            this.tsmiFilters});
            this.cmsObjects.Name = "cmsObjects";
            this.cmsObjects.Size = new System.Drawing.Size(184, 48);
            // 
            // tsmiQueries
            // 
            this.tsmiQueries.Name = "tsmiQueries";
            this.tsmiQueries.Size = new System.Drawing.Size(183, 22);
            this.tsmiQueries.Text = "Zakres wyszukiwania";
            // 
            // tsmiFilters
            // 
            this.tsmiFilters.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiKRS,
            this.tsmiKW,
            this.tsmiMSiG});
            this.tsmiFilters.Name = "tsmiFilters";
            this.tsmiFilters.Size = new System.Drawing.Size(183, 22);
            this.tsmiFilters.Text = "Filtrowanie danych";
            // 
            // tsmiKRS
            // 
            this.tsmiKRS.Checked = true;
            this.tsmiKRS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiKRS.Name = "tsmiKRS";
            this.tsmiKRS.Size = new System.Drawing.Size(102, 22);
            this.tsmiKRS.Text = "KRS";
            this.tsmiKRS.Click += new System.EventHandler(this.tsmiKRS_Click);
            // 
            // tsmiKW
            // 
            this.tsmiKW.Checked = true;
            this.tsmiKW.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiKW.Name = "tsmiKW";
            this.tsmiKW.Size = new System.Drawing.Size(102, 22);
            this.tsmiKW.Text = "KW";
            this.tsmiKW.Click += new System.EventHandler(this.tsmiKW_Click);
            // 
            // tsmiMSiG
            // 
            this.tsmiMSiG.Checked = true;
            this.tsmiMSiG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiMSiG.Name = "tsmiMSiG";
            this.tsmiMSiG.Size = new System.Drawing.Size(102, 22);
            this.tsmiMSiG.Text = "MSiG";
            this.tsmiMSiG.Click += new System.EventHandler(this.tsmiMSiG_Click);
            // 
            // tDelay
            // 
            this.tDelay.Interval = 500;
            this.tDelay.Tick += new System.EventHandler(this.tDelay_Tick);
            // 
            // cmsActions
            // 
            this.cmsActions.Name = "cmsActions";
            this.cmsActions.Size = new System.Drawing.Size(61, 4);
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
            this.lInfo.Size = new System.Drawing.Size(904, 416);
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
            this.pInfo.Location = new System.Drawing.Point(7, 85);
            this.pInfo.Name = "pInfo";
            this.pInfo.Size = new System.Drawing.Size(904, 416);
            this.pInfo.TabIndex = 12;
            this.pInfo.Visible = false;
            // 
            // SearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pInfo);
            this          .Controls.Add(this.btnActions);
            this          .Controls.Add(this.olvResults);
            this          .Controls.Add(this.label2);
            this          .Controls.Add(this.label1);
            this          .Controls.Add(this.txtSearch);
            this.Name     = "SearchControl";
            this.Size     = new System.Drawing.Size(918, 508);
            this.Load    += new System.EventHandler(this.SearchControl_Load);
            
            this.Controls.SetChildIndex(this.txtSearch,    0);
            this.Controls.SetChildIndex(this.label1,       0);
            this.Controls.SetChildIndex(this.label2,       0);
            this.Controls.SetChildIndex(this.olvResults,   0);
            this.Controls.SetChildIndex(this.btnActions,   0);
            this.Controls.SetChildIndex(this.pInfo,        0);

            ((System.ComponentModel.ISupportInitialize)(this.olvResults)).EndInit();
            this.cmsObjects.ResumeLayout(false);
            this.pInfo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
