/*
 * A list view that can act as a drag source and delete from itself the entries a drag has taken
 * away, removing each one both from the view and from the drag item's ListViewItems list.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class LeitstandEFdragDropListView : ZephirListView, ILeitstandEFdragable
    {
        public void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        {
            if (item.ListViewItems != null)
            {
                // Runs backwards so that RemoveAt does not shift entries that have not been
                // visited yet.
                for (int i = item.ListViewItems.Count - 1; i >= 0; i--)
                {
                    if (item.ListViewItems[i].ListView == this)
                    {
                        // A null lefz removes every entry of this view, tagged or not; otherwise
                        // only entries tagged with an LEFzuordnung having the same ID are removed.
                        if (lefz == null || (item.ListViewItems[i].Tag is LEFzuordnung && lefz.ID == ((LEFzuordnung)item.ListViewItems[i].Tag).ID))
                        {
                            Items.Remove(item.ListViewItems[i]);
                            item.ListViewItems.RemoveAt(i);
                        }
                    }
                }
            }
        }
    }
}
