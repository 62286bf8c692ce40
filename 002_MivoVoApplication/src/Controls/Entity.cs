/*
 * Search control for the "Entity" object type. It passes ObjectBase a fixed type, display labels,
 * a title and a query name, and the base class runs the lookup, fills the list and builds the row
 * actions.
 */
using MivoVo.Application.Controllers;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    public partial class Entity : ObjectBase
    {
        /// <summary>
        /// Sets only the type and passes no controller, so this instance has none to run queries
        /// with.
        /// </summary>
        public Entity():
            base("Entity")
        {
            InitializeComponent();
        }

        public Entity(string objectId,
                    DataRepositoryController controller,
                    Panel parentPanel,
                    string otherParams = null)
                    : base("Entity", "Podmiot", objectId, "Nazwa podmiotu", 
                        "Lista podmiotów", 
                        controller, parentPanel)
        {
            InitializeComponent();
        }
    }
}
