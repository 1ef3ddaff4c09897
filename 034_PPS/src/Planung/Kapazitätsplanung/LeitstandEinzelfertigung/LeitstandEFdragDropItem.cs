/*
 * Carries the state of one drag-and-drop operation: the object it was dragged from, the list view
 * entries and LEFzuordnung records being moved, the owning form, whether the right mouse button
 * started it, the drag mode and an X/Y position.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class LeitstandEFdragDropItem
    {
        /// <summary>
        /// LeitstandEFdragDropListView implements this interface, and its Remove takes this whole
        /// item to delete the dragged entries from itself.
        /// </summary>
        public ILeitstandEFdragable Source;
        public List<ListViewItem> ListViewItems;
        public List<LEFzuordnung> LEFzuordnungen;
        public Form Form;
        public bool RMbutton;
        public int X;
        public int Y;
        public LEFdragMode Mode;

        public LeitstandEFdragDropItem(ILeitstandEFdragable source, List<ListViewItem> lvis, List<LEFzuordnung> lefZuordnungen, Form form, bool rightMouseButton, LEFdragMode mode, int x, int y)
        {
            Source = source;
            ListViewItems = lvis;
            LEFzuordnungen = lefZuordnungen;
            Form = form;
            RMbutton = rightMouseButton;
            Mode = mode;
            X = x;
            Y = y;
        }
    }
}
