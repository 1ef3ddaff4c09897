/*
 * Delegates returning, via out parameters, a ListViewItem, image index, indent or text for an item
 * or sub-item index.
 */
using System.Windows.Forms;

namespace WaWi.Belege.Spezial
{
    public delegate void QueryItemHandler(int idx, out ListViewItem item);
    public delegate void QueryItemImageHandler(int item, int subItem, out int imageIndex);
    public delegate void QueryItemIndentHandler(int item, out int itemIndent);
    public delegate void QueryItemTextHandler(int item, int subItem, out string text);
}
