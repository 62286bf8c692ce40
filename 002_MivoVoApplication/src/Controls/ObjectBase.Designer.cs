namespace MivoVo.Application.Controls
{
    partial class ObjectBase
    {
        private System.Windows.Forms.Label lTitle;
        private System.Windows.Forms.TextBox txtEntityName;
        private System.Windows.Forms.ContextMenuStrip cmsActions;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ContextMenuStrip cmsObjects;
        private System.Windows.Forms.ToolStripMenuItem własnośćToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiWlasnoscCsv;
        private System.Windows.Forms.Label lInfo;
        private BrightIdeasSoftware.DataListView dlvEntities;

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
            this.lTitle = new System.Windows.Forms.Label();
            this.txtEntityName = new System.Windows.Forms.TextBox();
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmsObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.własnośćToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWlasnoscCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.lInfo = new System.Windows.Forms.Label();
            this.dlvEntities = new BrightIdeasSoftware.DataListView();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.cmsObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dlvEntities)).BeginInit();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.AutoSize = true;
            this.lTitle.Location = new System.Drawing.Point(10, 9);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(89, 13);
            this.lTitle.TabIndex = 9;
            this.lTitle.Text = "Nazwa podmiotu:";
            // 
            // txtEntityName
            // 
            this.txtEntityName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtEntityName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtEntityName.Location = new System.Drawing.Point(105, 6);
            this.txtEntityName.Name = "txtEntityName";
            this.txtEntityName.ReadOnly = true;
            this.txtEntityName.ShortcutsEnabled = false;
            this.txtEntityName.Size = new System.Drawing.Size(689, 20);
            this.txtEntityName.TabIndex = 11;
            // 
            // cmsActions
            // 
            this.cmsActions.Name = "cmsActions";
            this.cmsActions.Size = new System.Drawing.Size(61, 4);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // cmsObjects
            // 
            this.cmsObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.własnośćToolStripMenuItem});
            this.cmsObjects.Name = "cmsObjects";
            this.cmsObjects.Size = new System.Drawing.Size(68, 26);
            // 
            // własnośćToolStripMenuItem
            // 
            this.własnośćToolStripMenuItem.Name = "własnośćToolStripMenuItem";
            this.własnośćToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // tsmiWlasnoscCsv
            // 
            this.tsmiWlasnoscCsv.Name = "tsmiWlasnoscCsv";
            this.tsmiWlasnoscCsv.Size = new System.Drawing.Size(32, 19);
            // 
            // lInfo
            // 
            this.lInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lInfo.BackColor = System.Drawing.Color.Transparent;
            this.lInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lInfo.Location = new System.Drawing.Point(0, 53);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(915, 452);
            this.lInfo.TabIndex = 15;
            this.lInfo.Text = "Trwa wyszukiwanie obiektów.\r\nProszę czekać.";
            this.lInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lInfo.Visible = false;
            // 
            // dlvEntities
            // 
            this.dlvEntities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dlvEntities.CellEditUseWholeCell = false;
            this.dlvEntities.Cursor = System.Windows.Forms.Cursors.Default;
            this.dlvEntities.DataSource = null;
            this.dlvEntities.FullRowSelect = true;
            this.dlvEntities.HideSelection = false;
            this.dlvEntities.IncludeColumnHeadersInCopy = true;
            this.dlvEntities.Location = new System.Drawing.Point(0, 32);
            this.dlvEntities.Name = "dlvEntities";
            this.dlvEntities.ShowGroups = false;
            this.dlvEntities.Size = new System.Drawing.Size(915, 473);
            this.dlvEntities.TabIndex = 16;
            this.dlvEntities.UseCompatibleStateImageBehavior = false;
            this.dlvEntities.UseFiltering = true;
            this.dlvEntities.View = System.Windows.Forms.View.Details;
            this.dlvEntities.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dlvEntities_MouseClick);
            // 
            // ObjectBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.dlvEntities);
            this.Controls.Add(this.txtEntityName);
            this.Controls.Add(this.lTitle);
            this.Name = "ObjectBase";
            this.Size = new System.Drawing.Size(918, 508);
            this.Controls.SetChildIndex(this.lTitle, 0);
            this.Controls.SetChildIndex(this.txtEntityName, 0);
            this.Controls.SetChildIndex(this.dlvEntities, 0);
            this.Controls.SetChildIndex(this.lInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.cmsObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dlvEntities)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
