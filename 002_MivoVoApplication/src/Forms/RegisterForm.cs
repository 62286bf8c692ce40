using MivoVo.Utils;
using System;
using System.Windows.Forms;

namespace MivoVo.Application
{
    /// <summary>
    /// Pokazuje kod żądania i zapisuje wpisany klucz produktu w ustawieniach programu.
    /// </summary>
    public partial class RegisterForm : Form
    {
        public RegisterForm()
        {
            InitializeComponent();
        }

        public string Value
        {
            get { return txtRequest.Text; }
            set { txtRequest.Text = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Registry.SetParameterValue("ProductKey", txtProductKey.Text.Trim());
            DialogResult = DialogResult.OK;
        }
    }
}
