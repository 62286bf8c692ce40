/*
 * Search control for "KRS" numbers. It only supplies ObjectBase with its type, display labels,
 * title and query name. Querying by the given number, listing the matching rows and the
 * right-click actions all happen in the base class.
 */
using MivoVo.Application.Controllers;
using MivoVo.Common.Infos;
using MivoVo.Common.Interfaces;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    public partial class KRS : ObjectBase
    {
        public KRS():
            base("KRS")
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after the base constructor, so this class's own InitializeComponent adds its
        /// designer components on top of those the base already created.
        /// </summary>
        public KRS(string objectId,
                    DataRepositoryController controller,
                    Panel parentPanel,
                    string otherParams = null)
                    : base("KRS", "Numer KRS", objectId, "Numer KRS", 
                        "Lista podmiotów", 
                        controller, parentPanel)
        {
            InitializeComponent();
        }
    }
}
