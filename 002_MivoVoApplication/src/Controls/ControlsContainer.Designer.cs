namespace MivoVo.Application.Controls
{
    partial class ControlsContainer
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
            this.lvControlInfos = new System.Windows.Forms.ListView();
            this.chControlInfo = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvControlInfos
            // 
            this.lvControlInfos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chControlInfo});
            this.lvControlInfos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvControlInfos.FullRowSelect = true;
            this.lvControlInfos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvControlInfos.HideSelection = false;
            this.lvControlInfos.Location = new System.Drawing.Point(0, 0);
            this.lvControlInfos.MultiSelect = false;
            this.lvControlInfos.Name = "lvControlInfos";
            this.lvControlInfos.Size = new System.Drawing.Size(300, 400);
            this.lvControlInfos.TabIndex = 0;
            this.lvControlInfos.UseCompatibleStateImageBehavior = false;
            this.lvControlInfos.View = System.Windows.Forms.View.Details;
            this.lvControlInfos.Click += new System.EventHandler(this.lvControlInfos_Click);
            // 
            // chControlInfo
            // 
            this.chControlInfo.Text = "Otwarte";
            this.chControlInfo.Width = 600;
            // 
            // ControlsContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvControlInfos);
            this.Name = "ControlsContainer";
            this.Size = new System.Drawing.Size(300, 400);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvControlInfos;
        private System.Windows.Forms.ColumnHeader chControlInfo;
    }
}
