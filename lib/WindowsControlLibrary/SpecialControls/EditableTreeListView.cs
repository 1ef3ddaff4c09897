using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Baumliste, deren Zeilen die Maske bearbeitet: Einfg/Entf/F2, Aktivieren einer Zeile und die
	/// Zeile "Neu" (NeuItemActivated) lösen ItemHinzufügen, ItemLöschen und ItemBearbeiten aus.
	/// </summary>
	public class EditableTreeListView : TreeListView.TreeListView
	{
		public event ListViewEditEventHandler ItemHinzufügen;
		public event ListViewEditEventHandler ItemBearbeiten;
		public event ListViewEditEventHandler ItemLöschen;

		private readonly TreeListViewItem neuItem;
		private bool neuItemActivated;
		private bool geändertDurchBenutzer;

		/// <summary>Das Tag der Zeile "Neu", woran die Unterklassen sie unter den Zeilen erkennen.</summary>
		public readonly object NeuItemTag = new object();

		/// <summary>Zeilen, die hier nicht bearbeitet werden (mit ihren Unterzeilen).</summary>
		public readonly List<TreeListViewItem> NotEditableNodes = new List<TreeListViewItem>();

		public EditableTreeListView()
		{
			neuItem = new TreeListViewItem(Sprachtools.Translate("Neu"));
			neuItem.ForeColor = SystemColors.GrayText;
			neuItem.Tag = NeuItemTag;
		}

		/// <summary>Ob die Zeile oder eine ihrer Oberzeilen zu den nicht bearbeitbaren gehört.</summary>
		protected bool IsInNotEditableNodes(TreeListViewItem item)
		{
			for (TreeListViewItem z = item; z != null; z = z.Parent)
				if (NotEditableNodes.Contains(z))
					return true;
			return false;
		}

		/// <summary>
		/// Die Zeile "Neu"; sie zu aktivieren löst ItemHinzufügen aus.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeListViewItem NeuItem
		{
			get { return neuItem; }
		}

		/// <summary>
		/// Ob die Zeile "Neu" am Ende der obersten Ebene steht.
		/// </summary>
		[DefaultValue(false)]
		public bool NeuItemActivated
		{
			get { return neuItemActivated; }
			set
			{
				neuItemActivated = value;
				NeuItemAnpassen();
			}
		}

		public bool IsChangedByUser()
		{
			return geändertDurchBenutzer;
		}

		public void ResetChangedByUser()
		{
			geändertDurchBenutzer = false;
		}

		public override void Empty()
		{
			base.Empty();
			NeuItemAnpassen();
		}

		private void NeuItemAnpassen()
		{
			bool zeigen = neuItemActivated && !Protected;
			if (zeigen && !Items.Contains(neuItem))
				Items.Add(neuItem);
			else if (!zeigen && Items.Contains(neuItem))
				Items.Remove(neuItem);
		}

		private TreeListViewItem AusgewählteZeile()
		{
			if (SelectedItems.Count == 0)
				return null;
			TreeListViewItem zeile = SelectedItems[0];
			return zeile == neuItem ? null : zeile;
		}

		private void Hinzufügen()
		{
			if (Protected)
				return;
			geändertDurchBenutzer = true;
			OnItemHinzufügen(new ListViewEditEventArgs(neuItem.ListView == this ? neuItem : null));
			NeuItemAnpassen();
		}

		private void Bearbeiten()
		{
			TreeListViewItem zeile = AusgewählteZeile();
			if (zeile == null)
				return;
			if (!Protected)
				geändertDurchBenutzer = true;
			OnItemBearbeiten(new ListViewEditEventArgs(zeile));
		}

		private void Löschen()
		{
			TreeListViewItem zeile = AusgewählteZeile();
			if (zeile == null || Protected)
				return;
			geändertDurchBenutzer = true;
			OnItemLöschen(new ListViewEditEventArgs(zeile));
			NeuItemAnpassen();
		}

		protected virtual void OnItemHinzufügen(ListViewEditEventArgs e)
		{
			if (ItemHinzufügen != null)
				ItemHinzufügen(this, e);
		}

		protected virtual void OnItemBearbeiten(ListViewEditEventArgs e)
		{
			if (ItemBearbeiten != null)
				ItemBearbeiten(this, e);
		}

		protected virtual void OnItemLöschen(ListViewEditEventArgs e)
		{
			if (ItemLöschen != null)
				ItemLöschen(this, e);
		}

		protected override void OnItemActivate(EventArgs e)
		{
			base.OnItemActivate(e);
			if (SelectedItems.Count == 0)
				return;
			if (SelectedItems[0] == neuItem)
				Hinzufügen();
			else
				Bearbeiten();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Insert:
						Hinzufügen();
						e.Handled = true;
						return;
					case Keys.Delete:
						Löschen();
						e.Handled = true;
						return;
					case Keys.F2:
						Bearbeiten();
						e.Handled = true;
						return;
				}
			}
			base.OnKeyDown(e);
		}
	}
}
