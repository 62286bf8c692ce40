/*
 * Search control for "NIP" numbers. It only supplies ObjectBase with its type, display labels,
 * title and query name. Querying by the given number, listing the matching rows and the
 * right-click actions all happen in the base class.
 */
using MivoVo.Application.Controllers;
using MivoVo.Common.Infos;
using MivoVo.Common.Interfaces;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    public partial class NIP : ObjectBase
    {
        public NIP():
            base("NIP")
        {
            InitializeComponent();
        }

        /// <summary>
        /// The same query name is passed as in the other search controls, so the lookup differs
        /// only by the object type given to the controller.
        /// </summary>
        public NIP(string objectId,
                    DataRepositoryController controller,
                    Panel parentPanel,
                    string otherParams = null)
                    : base("NIP", "Numer NIP", objectId, "Numer NIP", 
                        "Lista podmiotów", 
                        controller, parentPanel)
        {
            InitializeComponent();
        }
    }
}
