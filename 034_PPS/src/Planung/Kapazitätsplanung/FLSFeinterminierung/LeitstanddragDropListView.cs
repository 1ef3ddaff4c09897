/*
 * Carries the data of one drag operation on the planning board, and lets a list view remove the
 * dragged entries it owns.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
	/// <summary>
	/// Payload of one drag: the source control, the dragged list items and their feinzuordnung
	/// records, the form, the mouse button, the drag mode and the coordinates.
	/// </summary>
	public class LeitstanddargDropItem
	{
		public ILeitstanddragable Source;
		public List<ListViewItem> ListViewItems;
		public List<feinzuordnung> zuordnungen;
		public Form Form;
		public bool RMbutton;
		public int X, Y;
		public dragMode Mode;


		public LeitstanddargDropItem(ILeitstanddragable source, List<ListViewItem> lvis, List<feinzuordnung> Zuordnungen, Form form, bool rightMouseButton, dragMode mode, int x, int y)
		{
			this.Source = source;
			this.ListViewItems = lvis;
			this.zuordnungen = Zuordnungen;
			this.Form = form;
			this.RMbutton = rightMouseButton;
			this.Mode = mode;
			this.X = x;
			this.Y = y;
		}

	}

	public class LeitstanddragDropListView : ZephirListView, ILeitstanddragable
	{
		public void Remove(LeitstanddargDropItem item, feinzuordnung lefz)
		{
			if (item.ListViewItems != null)
			{
				// Walks backwards so that RemoveAt does not shift entries that are still to be
				// visited.
				for (int i = item.ListViewItems.Count - 1; i >= 0; i--)
				{
					// Only items belonging to this control are touched; items from other list
					// views stay in the payload.
					if (item.ListViewItems[i].ListView == this)
					{
						// A null lefz removes all of this control's items. Otherwise only items
						// tagged with a feinzuordnung of the same ID are removed, from both the
						// control and the payload list.
						if (lefz == null ||
							(item.ListViewItems[i].Tag is feinzuordnung &&
							lefz.ID == ((feinzuordnung)item.ListViewItems[i].Tag).ID))
						{
							this.Items.Remove(item.ListViewItems[i]);
							item.ListViewItems.RemoveAt(i);
						}
					}
				}
			}
		}
	}

}
