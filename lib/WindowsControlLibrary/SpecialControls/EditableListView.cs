using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Liste, deren Zeilen die Maske bearbeitet: eine Neu-Zeile als erste Zeile (AllowNew) und die Tasten
	/// Einfg/Entf/Eingabe sowie ein Kontextmenü lösen ItemHinzufügen, ItemLöschen und
	/// ItemBearbeiten aus; die Maske ändert dann die Zeilen. Geschützt (Protected) gibt es nur
	/// noch das Ansehen (ItemActivateAktion.EditIfProtected).
	/// </summary>
	public class EditableListView : FenvitoListView
	{
		public event ListViewEditEventHandler ItemHinzufügen;
		public event ListViewEditEventHandler ItemBearbeiten;
		public event ListViewEditEventHandler ItemLöschen;

		/// <summary>
		/// Der Zustand der Liste (Schutz, Neu-Zeile) hat sich geändert.
		/// </summary>
		public event EventHandler StateChanged;

		/// <summary>
		/// Wird vor dem Laden der gespeicherten Spalteneinstellungen ausgelöst.
		/// </summary>
		public event EventHandler UserSettingsLoading;

		private readonly ListViewItem neuItem;
		private readonly ContextMenu standardMenü;
		private readonly MenuItem miNeu;
		private readonly MenuItem miBearbeiten;
		private readonly MenuItem miLöschen;
		private ItemActivateAktion itemActivateAktion = ItemActivateAktion.Bearbeiten;
		private bool allowNew = true;
		private bool geändertDurchBenutzer;
		private bool letzterSchutz;
		private bool neuItemAnpassenLäuft;
		private bool neuItemVonDerMaskeEntfernt;
		private string listenDruckTitel = "";

		public EditableListView()
		{
			neuItem = new NeuZeile(Sprachtools.Translate("Neu"));
			neuItem.ForeColor = SystemColors.GrayText;

			miNeu = new MenuItem(Sprachtools.Translate("Neu"), delegate { Hinzufügen(); });
			miBearbeiten = new MenuItem(Sprachtools.Translate("Bearbeiten"), delegate { Bearbeiten(false); });
			miLöschen = new MenuItem(Sprachtools.Translate("Löschen"), delegate { Löschen(); });
			standardMenü = new ContextMenu(new MenuItem[] { miNeu, miBearbeiten, miLöschen });
			standardMenü.Popup += delegate { MenüAnpassen(); };
			ContextMenu = standardMenü;
			FullRowSelect = true;
			View = View.Details;
		}

		#region Eigenschaften

		/// <summary>
		/// Die Zeile "Neu" als erste Zeile der Liste; sie zu aktivieren löst ItemHinzufügen aus.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListViewItem NeuItem
		{
			get { return neuItem; }
		}

		/// <summary>
		/// Der Menüpunkt "Neu" des Kontextmenüs.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MenuItem MiNeu
		{
			get { return miNeu; }
		}

		/// <summary>
		/// Die Menüpunkte "Bearbeiten" und "Löschen" des Kontextmenüs.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MenuItem MiBearbeiten
		{
			get { return miBearbeiten; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MenuItem MiLöschen
		{
			get { return miLöschen; }
		}

		[DefaultValue(ItemActivateAktion.Bearbeiten)]
		public ItemActivateAktion ItemActivateAktion
		{
			get { return itemActivateAktion; }
			set { itemActivateAktion = value; }
		}

		/// <summary>
		/// Ob neue Zeilen angelegt werden dürfen (Neu-Zeile, Einfg, Menüpunkt Neu).
		/// </summary>
		[DefaultValue(true)]
		public bool AllowNew
		{
			get { return allowNew; }
			set
			{
				allowNew = value;
				NeuItemAnpassen();
			}
		}

		/// <summary>
		/// Geschützt hat die Liste keine Neu-Zeile; ungeschützt zeigt sie sie sofort.
		/// </summary>
		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				base.Protected = value;
				NeuItemAnpassen();
			}
		}

		/// <summary>
		/// Ob vor dem Löschen einer Zeile nachgefragt wird (die Handler von ItemLöschen fragen danach).
		/// </summary>
		[DefaultValue(true)]
		public bool Löschabfrage { get; set; } = true;

		/// <summary>
		/// Überschrift, wenn die Liste gedruckt wird.
		/// </summary>
		[DefaultValue("")]
		public string ListenDruckTitel
		{
			get { return listenDruckTitel; }
			set { listenDruckTitel = value ?? ""; }
		}

		/// <summary>
		/// Druckt die Liste (ohne die Neu-Zeile) mit ListenDruckTitel als Überschrift.
		/// </summary>
		public void ListenDruck()
		{
			List<ListViewItem> zeilen = new List<ListViewItem>();
			foreach (ListViewItem lvi in Items)
				if (lvi != neuItem)
					zeilen.Add(lvi);
			new ListenDrucker(this, i => zeilen[i], zeilen.Count, listenDruckTitel).Drucken();
		}

		/// <summary>
		/// Ob der Benutzer seit dem letzten Aufruf Zeilen hinzugefügt, bearbeitet oder gelöscht hat.
		/// </summary>
		public bool IsChangedByUser()
		{
			return geändertDurchBenutzer;
		}

		public void ResetChangedByUser()
		{
			geändertDurchBenutzer = false;
		}

		#endregion

		#region Aktionen

		/// <summary>
		/// Ob ein Menübefehl ("Neu", "Bearbeiten", "Löschen") jetzt ausgeführt werden kann.
		/// </summary>
		public bool CanExecuteCommand(string befehl)
		{
			switch ((befehl ?? "").ToLowerInvariant())
			{
				case "neu":
				case "new":
				case "hinzufügen":
					return !Protected && allowNew && Enabled;
				case "bearbeiten":
				case "edit":
					return AusgewählteZeile() != null && (!Protected || itemActivateAktion == ItemActivateAktion.EditIfProtected);
				case "löschen":
				case "delete":
					return !Protected && AusgewählteZeile() != null;
				case "paste":
				case "cutcopypaste":
				case "einfügen":
					return !Protected && Enabled;
				default:
					return false;
			}
		}

		public bool CanExecuteCommand(ControlCommand befehl)
		{
			return CanExecuteCommand(befehl.ToString());
		}

		/// <summary>
		/// Führt einen Menübefehl ("Neu", "Bearbeiten", "Löschen") aus, wenn er möglich ist.
		/// </summary>
		public void ExecuteCommand(string befehl)
		{
			if (!CanExecuteCommand(befehl))
				return;
			switch ((befehl ?? "").ToLowerInvariant())
			{
				case "neu":
				case "new":
				case "hinzufügen":
					Hinzufügen();
					break;
				case "bearbeiten":
				case "edit":
					Bearbeiten(false);
					break;
				case "löschen":
				case "delete":
					Löschen();
					break;
			}
		}

		public void ExecuteCommand(ControlCommand befehl)
		{
			ExecuteCommand(befehl.ToString());
		}

		/// <summary>
		/// Löscht die Zeile: übergeben wird die Zeile selbst oder ihr Tag (z.B. die ID des Datensatzes).
		/// </summary>
		public void DeleteItem(object zeileOderTag)
		{
			ListViewItem zeile = zeileOderTag as ListViewItem;
			if (zeile == null)
			{
				foreach (ListViewItem lvi in Items)
				{
					if (lvi != neuItem && lvi.Tag != null && lvi.Tag.Equals(zeileOderTag))
					{
						zeile = lvi;
						break;
					}
				}
			}
			if (zeile == null || zeile == neuItem || zeile.ListView != this)
				return;
			int index = zeile.Index;
			bool warAusgewählt = zeile.Selected;
			zeile.Remove();
			if (warAusgewählt && Items.Count > 0)
			{
				ListViewItem nächste = Items[Math.Min(index, Items.Count - 1)];
				if (nächste == neuItem && index > 0)
					nächste = Items[index - 1];
				nächste.Selected = true;
				nächste.Focused = true;
			}
		}

		/// <summary>
		/// Leert die Liste; die Neu-Zeile bleibt.
		/// </summary>
		public override void Empty()
		{
			base.Empty();
			neuItemVonDerMaskeEntfernt = false;
			NeuItemAnpassen();
		}

		private ListViewItem AusgewählteZeile()
		{
			if (SelectedItems.Count == 0)
				return null;
			ListViewItem zeile = SelectedItems[0];
			return zeile == neuItem ? null : zeile;
		}

		private void Hinzufügen()
		{
			if (Protected || !allowNew)
				return;
			ListViewEditEventArgs e = new ListViewEditEventArgs(neuItem.ListView == this ? neuItem : null);
			geändertDurchBenutzer = true;
			OnItemHinzufügen(e);
			NeuItemAnpassen();
		}

		private void Bearbeiten(bool durchAktivieren)
		{
			ListViewItem zeile = AusgewählteZeile();
			if (zeile == null)
				return;
			if (Protected && itemActivateAktion != ItemActivateAktion.EditIfProtected && !durchAktivieren)
				return;
			if (!Protected)
				geändertDurchBenutzer = true;
			OnItemBearbeiten(new ListViewEditEventArgs(zeile));
		}

		public void Löschen()
		{
			if (Protected)
				return;
			ListViewItem zeile = AusgewählteZeile();
			if (zeile == null)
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

		protected virtual void OnStateChanged(EventArgs e)
		{
			if (StateChanged != null)
				StateChanged(this, e);
		}

		protected void OnStateChanged()
		{
			OnStateChanged(EventArgs.Empty);
		}

		protected virtual void OnUserSettingsLoading(EventArgs e)
		{
			if (UserSettingsLoading != null)
				UserSettingsLoading(this, e);
		}

		#endregion

		#region Neu-Zeile und Farben

		/// <summary>
		/// Hält die Neu-Zeile als erste Zeile der Liste, solange neue Zeilen erlaubt sind und die Liste nicht
		/// geschützt ist, außer die Maske hat sie herausgenommen (bis sie sie wieder einsetzt, die Liste geleert wird
		/// oder ihr Schutz wechselt); meldet einen Wechsel des Schutzes über StateChanged. Das Einsetzen und Herausnehmen
		/// der Zeile zeichnet die Liste neu (OnInvalidated), was hier nicht noch einmal hineinruft.
		/// </summary>
		private void NeuItemAnpassen()
		{
			if (neuItemAnpassenLäuft)
				return;
			neuItemAnpassenLäuft = true;
			try { NeuItemSetzen(); }
			finally { neuItemAnpassenLäuft = false; }
		}

		private void NeuItemSetzen()
		{
			if (neuItem.ListView == this || letzterSchutz != Protected)
				neuItemVonDerMaskeEntfernt = false;
			bool zeigen = allowNew && !Protected && !neuItemVonDerMaskeEntfernt;
			if (zeigen)
			{
				// a cell for every column, as the lists read each row's cells by column
				while (neuItem.SubItems.Count < Columns.Count)
					neuItem.SubItems.Add("");
				if (neuItem.ListView != this)
				{
					if (neuItem.ListView != null)
						neuItem.Remove();
					Items.Insert(0, neuItem);
				}
				else if (neuItem.Index != 0)
				{
					neuItem.Remove();
					Items.Insert(0, neuItem);
				}
			}
			else if (neuItem.ListView == this)
			{
				neuItem.Remove();
			}
			if (letzterSchutz != Protected)
			{
				letzterSchutz = Protected;
				OnStateChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Die Neu-Zeile bleibt in jeder Sortierung die erste Zeile.
		/// </summary>
		public override void SortBy(int Spalte, bool Aufsteigend)
		{
			base.SortBy(Spalte, Aufsteigend);
			NeuItemAnpassen();
		}

		private void MenüAnpassen()
		{
			miNeu.Enabled = CanExecuteCommand("Neu");
			miBearbeiten.Enabled = CanExecuteCommand("Bearbeiten");
			miLöschen.Enabled = CanExecuteCommand("Löschen");
		}

		#endregion

		#region Ereignisse der Liste

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			OnUserSettingsLoading(EventArgs.Empty);
			NeuItemAnpassen();
		}

		protected override void OnEnter(EventArgs e)
		{
			NeuItemAnpassen();
			base.OnEnter(e);
		}

		/// <summary>
		/// Nach jedem Füllen oder Leeren der Zeilen (Mono zeichnet die Liste dann neu) steht die Neu-Zeile wieder vorn,
		/// außer die Maske hat sie selbst herausgenommen (NeuItem.Remove()): dann erst, wenn die Maske sie wieder einsetzt,
		/// die Liste leert oder ihren Schutz wechselt, nicht beim nächsten Klick (die Regel "nur eine Kategorie" der
		/// Quellensteuerschlüssel zählt die Zeilen).
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			if (!neuItemVonDerMaskeEntfernt)
				NeuItemAnpassen();
			base.OnInvalidated(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			NeuItemAnpassen();
			base.OnMouseDown(e);
		}

		protected override void OnItemActivate(EventArgs e)
		{
			base.OnItemActivate(e);
			if (SelectedItems.Count == 0)
				return;
			if (SelectedItems[0] == neuItem)
			{
				Hinzufügen();
				return;
			}
			switch (itemActivateAktion)
			{
				case ItemActivateAktion.Keine:
					break;
				case ItemActivateAktion.Löschen:
					Löschen();
					break;
				case ItemActivateAktion.EditIfProtected:
					Bearbeiten(true);
					break;
				default:
					if (!Protected)
						Bearbeiten(true);
					break;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			NeuItemAnpassen();
			if (e.KeyCode == Keys.Insert && e.Modifiers == Keys.None)
			{
				Hinzufügen();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.None)
			{
				Löschen();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.F2 && e.Modifiers == Keys.None)
			{
				Bearbeiten(false);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		#endregion

		/// <summary>
		/// Die Neu-Zeile; nimmt die Maske sie selbst heraus, holt das Neuzeichnen sie nicht zurück (sonst setzte es sie
		/// ein, während Monos Remove noch läuft, und sie stünde ohne ihre Liste in der Liste).
		/// </summary>
		private sealed class NeuZeile : ListViewItem
		{
			public NeuZeile(string Text) : base(Text)
			{
			}

			public override void Remove()
			{
				EditableListView liste = ListView as EditableListView;
				if (liste != null && !liste.neuItemAnpassenLäuft)
					liste.neuItemVonDerMaskeEntfernt = true;
				base.Remove();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				standardMenü.Dispose();
			base.Dispose(disposing);
		}
	}
}
