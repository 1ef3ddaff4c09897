using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// ZephirVirtualListView, deren Zeilen die Maske bearbeitet: Einfg, Entf, F2 und das Aktivieren
	/// einer Zeile (VirtualItemActivateAktion) lösen ItemHinzufügen, ItemLöschen und
	/// ItemBearbeiten aus. Geschützt (Protected) wird nichts ausgelöst.
	/// </summary>
	public class EditableVirtualListView : ZephirVirtualListView
	{
		public event VirtualListViewEditEventHandler ItemHinzufügen;
		public event VirtualListViewEditEventHandler ItemBearbeiten;
		public event VirtualListViewEditEventHandler ItemLöschen;

		private VirtualItemActivateAktion aktion = VirtualItemActivateAktion.Bearbeiten;
		private readonly ListViewItem neuItem = new ListViewItem("Neu");

		/// <summary>
		/// Die Zeile "Neu", die eine Liste (GebindeAnzeigeListView) vorn einreiht, wenn sie Zeilen hinzufügen darf.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListViewItem NeuItem
		{
			get { return neuItem; }
		}

		/// <summary>
		/// Ob ein Befehl jetzt ausgeführt werden kann: Hinzufügen ungeschützt, Bearbeiten und
		/// Löschen ungeschützt mit einer gewählten Zeile, wie bei EditableListView.
		/// </summary>
		public bool CanExecuteCommand(ControlCommand befehl)
		{
			switch (befehl)
			{
				case ControlCommand.Hinzufügen:
					return !Protected && Enabled;
				case ControlCommand.Bearbeiten:
				case ControlCommand.Löschen:
					return !Protected && SelectedIndices.Count > 0;
				default:
					return !Protected && Enabled;
			}
		}

		/// <summary>
		/// Die Zeile "Neu" trägt kein Häkchen: ihr Kästchen wird nach dem Einreihen ausgeblendet.
		/// </summary>
		protected void UpdateCheckBoxVerdecker()
		{
			if (CheckBoxes && neuItem.ListView == this)
				neuItem.Checked = false;
		}

		[DefaultValue(VirtualItemActivateAktion.Bearbeiten)]
		public VirtualItemActivateAktion VirtualItemActivateAktion
		{
			get { return aktion; }
			set { aktion = value; }
		}

		private VirtualListViewEditEventArgs Auswahl()
		{
			if (SelectedIndices.Count == 0)
				return null;
			int index = SelectedIndices[0];
			return new VirtualListViewEditEventArgs(index, Items2[index]);
		}

		protected override void OnItemActivate(EventArgs e)
		{
			base.OnItemActivate(e);
			if (aktion == VirtualItemActivateAktion.Bearbeiten && !Protected)
				Auslösen(ItemBearbeiten, Auswahl());
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!Protected && e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Insert:
						Auslösen(ItemHinzufügen, new VirtualListViewEditEventArgs(-1, null));
						e.Handled = true;
						return;
					case Keys.Delete:
						Auslösen(ItemLöschen, Auswahl());
						e.Handled = true;
						return;
					case Keys.F2:
						Auslösen(ItemBearbeiten, Auswahl());
						e.Handled = true;
						return;
				}
			}
			base.OnKeyDown(e);
		}

		private void Auslösen(VirtualListViewEditEventHandler ereignis, VirtualListViewEditEventArgs e)
		{
			if (ereignis != null && e != null)
				ereignis(this, e);
		}
	}
}
