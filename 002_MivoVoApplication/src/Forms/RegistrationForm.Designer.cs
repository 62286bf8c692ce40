namespace MivoVo.Application
{
    partial class RegistrationForm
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
            this.lClientKey = new System.Windows.Forms.Label();
            this.txtClientKey = new System.Windows.Forms.TextBox();
            this.lRegistrationCodeRequest = new System.Windows.Forms.Label();
            this.txtRegistrationCodeRequest = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lClientKey
            // 
            this.lClientKey.AutoSize = true;
            this.lClientKey.Location = new System.Drawing.Point(12, 15);
            this.lClientKey.Name = "lClientKey";
            this.lClientKey.Size = new System.Drawing.Size(70, 13);
            this.lClientKey.TabIndex = 0;
            this.lClientKey.Text = "Klucz klienta:";
            // 
            // txtClientKey
            // 
            this.txtClientKey.Location = new System.Drawing.Point(145, 12);
            this.txtClientKey.Name = "txtClientKey";
            this.txtClientKey.Size = new System.Drawing.Size(265, 20);
            this.txtClientKey.TabIndex = 1;
            // 
            // lRegistrationCodeRequest
            // 
            this.lRegistrationCodeRequest.AutoSize = true;
            this.lRegistrationCodeRequest.Location = new System.Drawing.Point(12, 41);
            this.lRegistrationCodeRequest.Name = "lRegistrationCodeRequest";
            this.lRegistrationCodeRequest.Size = new System.Drawing.Size(125, 13);
            this.lRegistrationCodeRequest.TabIndex = 2;
            this.lRegistrationCodeRequest.Text = "Kod żądania rejestracji:";
            // 
            // txtRegistrationCodeRequest
            // 
            this.txtRegistrationCodeRequest.Location = new System.Drawing.Point(145, 38);
            this.txtRegistrationCodeRequest.Name = "txtRegistrationCodeRequest";
            this.txtRegistrationCodeRequest.Size = new System.Drawing.Size(265, 20);
            this.txtRegistrationCodeRequest.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(254, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(335, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Anuluj";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RegistrationForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(422, 105);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtRegistrationCodeRequest);
            this.Controls.Add(this.lRegistrationCodeRequest);
            this.Controls.Add(this.txtClientKey);
            this.Controls.Add(this.lClientKey);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rejestracja aplikacji w usłudze";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lClientKey;
        private System.Windows.Forms.TextBox txtClientKey;
        private System.Windows.Forms.Label lRegistrationCodeRequest;
        private System.Windows.Forms.TextBox txtRegistrationCodeRequest;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
