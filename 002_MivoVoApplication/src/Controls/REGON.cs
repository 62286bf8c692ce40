/*
 * Search control for "REGON" numbers. It gives ObjectBase its type, display labels, title and
 * query name. Everything else, including the lookup and the context actions, happens in the base
 * class.
 */
using MivoVo.Application.Controllers;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    public partial class REGON : ObjectBase
    {
        public REGON():
            base("REGON")
        {
            InitializeComponent();
        }

        /// <summary>
        /// The object id becomes the search text that the base class wraps in % when it runs the
        /// query.
        /// </summary>
        public REGON(string objectId,
                    DataRepositoryController controller,
                    Panel parentPanel,
                    string otherParams = null)
                    : base("REGON", "Numer REGON", objectId, "Numer REGON", 
                        "Lista podmiotów", 
                        controller, parentPanel)
        {
            InitializeComponent();
        }
    }
}
