namespace MivoVo.Application.Controls
{
    partial class Entity
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsActions;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ContextMenuStrip cmsObjects;
        private System.Windows.Forms.ToolStripMenuItem własnośćToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiWlasnoscCsv;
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
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmsObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.własnośćToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWlasnoscCsv = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.cmsObjects.SuspendLayout();
            this.SuspendLayout();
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
            // Entity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Entity";
            this.Size = new System.Drawing.Size(918, 508);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.cmsObjects.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
