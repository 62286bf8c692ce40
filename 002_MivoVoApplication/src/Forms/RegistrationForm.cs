using System.Windows.Forms;

namespace MivoVo.Application
{
    /// <summary>
    /// Pyta o klucz klienta i kod żądania rejestracji, z którymi aplikacja rejestruje się w usłudze.
    /// </summary>
    public partial class RegistrationForm : Form
    {
        public RegistrationForm()
        {
            InitializeComponent();
        }

        public string ClientKey
        {
            get { return txtClientKey.Text.Trim(); }
        }

        public string RegistrationCodeRequest
        {
            get { return txtRegistrationCodeRequest.Text.Trim(); }
        }
    }
}
