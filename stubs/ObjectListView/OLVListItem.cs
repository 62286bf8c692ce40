// Stand-in for ObjectListView's OLVListItem (BrightIdeasSoftware): a list row that knows its object.
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }
}
