/*
 * Callback that supplies the ListViewItem for an index through an out parameter, which every
 * handler must assign.
 */
using System.Windows.Forms;

namespace BelegeModul.Spezial
{
	public delegate void QueryItemHandler( int idx, out ListViewItem item );
}
