/*
 * Search control for "PESEL" numbers. It gives ObjectBase its type, display labels, title and
 * query name. Everything else, including the lookup and the context actions, happens in the base
 * class.
 */
using MivoVo.Application.Controllers;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    public partial class PESEL : ObjectBase
    {
        public PESEL():
            base("PESEL")
        {
            InitializeComponent();
        }

        /// <summary>
        /// otherParams is not passed on to the base constructor, so the base never takes the name
        /// from the text box.
        /// </summary>
        public PESEL(string objectId,
                    DataRepositoryController controller,
                    Panel parentPanel,
                    string otherParams = null)
                    : base("PESEL", "Numer PESEL", objectId, "Numer PESEL", 
                        "Lista podmiotów", 
                        controller, parentPanel)
        {
            InitializeComponent();
        }
    }
}
