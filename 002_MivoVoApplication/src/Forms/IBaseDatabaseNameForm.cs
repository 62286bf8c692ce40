/*
 * Dialog that asks for a new database name; OK and Cancel set DialogResult.
 */
using MivoVo.iBase.Database;
using System.Windows.Forms;

namespace MivoVo.Application
{
    /// <summary>
    /// Nazwa bazy iBase, którą utworzy zalogowany ApplicationManager.
    /// </summary>
    public partial class IBaseDatabaseNameForm : Form
    {
        public IBaseDatabaseNameForm(ApplicationManager applicationManager)
        {
            InitializeComponent();
        }

        public string DatabaseName
        {
            // Trimmed, so whitespace-only input returns an empty string.
            get { return txtDatabaseName.Text.Trim(); }
        }
    }
}
