// Stand-in for the maker's SymWidgetLibrary (not to be had): its tree view is used here as the
// plain Windows Forms TreeView it derives from.
using System.Windows.Forms;

namespace SymWidgetLibrary
{
    public class VpiTreeView : TreeView
    {
    }
}
