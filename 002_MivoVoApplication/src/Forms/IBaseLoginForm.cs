/*
 * Login dialog that reads a user name and password and passes them to ApplicationManager.Logon
 * when OK is pressed.
 */
using MivoVo.iBase.Database;
using System;
using System.Windows.Forms;

namespace MivoVo.Application
{
    /// <summary>
    /// Logowanie do systemu iBase wybranym plikiem zabezpieczeń; wynik logowania sprawdza wołający
    /// (ApplicationManager.IsLoggedOn).
    /// </summary>
    public partial class IBaseLoginForm : Form
    {
        private readonly ApplicationManager _applicationManager;

        public IBaseLoginForm(ApplicationManager applicationManager)
        {
            InitializeComponent();
            _applicationManager = applicationManager;
        }

        public string UserName
        {
            get { return txtUserName.Text.Trim(); }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The form is closed with OK whatever Logon did; if Logon throws, DialogResult is not
            // set by this handler.
            _applicationManager.Logon(UserName, Password);
            DialogResult = DialogResult.OK;
        }
    }
}
