using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Baumliste der Positionen eines Fertigungsauftrags (Hauptposition, darunter Arbeitsgänge mit ihren Material-,
	/// Ressourcen- und Technologiepositionen). Jede Zeile trägt ihre FertigungsauftragPosition im Tag.
	/// </summary>
	public class FertigungsauftragListView : PPSComponentTreeView
	{
		private const int SpPosition = 0, SpBezeichnung = 1, SpTyp = 2, SpStatus = 3, SpSoll = 4, SpIst = 5, SpGut = 6, SpAusschuss = 7, SpEinheit = 8;

		private Fertigungsauftrag auftrag;
		private ArrayList typen;
		private bool kontextmenüAnzeigen = true;
		private bool nurBDE;

		/// <summary>
		/// Wird ausgelöst, nachdem die Liste neu gefüllt oder eine Zeile aktualisiert oder entfernt wurde.
		/// </summary>
		public event EventHandler OnUpdate;

		public FertigungsauftragListView()
		{
			this.View = View.Details;
			this.FullRowSelect = true;
			foreach (string spalte in new string[] { "Pos.", "Bezeichnung", "Typ", "Status", "Soll", "Ist", "Gut", "Ausschuss", "Einheit" })
				this.Columns.Add(Sprachtools.Translate(spalte), spalte == "Bezeichnung" ? 200 : 80, HorizontalAlignment.Left);
			ContextMenu menü = new ContextMenu();
			menü.MenuItems.Add(Sprachtools.Translate("Alle aufklappen"), delegate { ExpandAll(); });
			menü.MenuItems.Add(Sprachtools.Translate("Alle zuklappen"), delegate { CollapseAll(); });
			this.ContextMenu = menü;
		}

		public FertigungsauftragListView(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>
		/// Zeigt das Kontextmenü (alle Zeilen auf- oder zuklappen).
		/// </summary>
		[DefaultValue(true)]
		public bool KontextmenüAnzeigen
		{
			get { return kontextmenüAnzeigen; }
			set { kontextmenüAnzeigen = value; }
		}

		/// <summary>
		/// Nur die Arbeitsgänge (die Positionen der Betriebsdatenerfassung) zeigen.
		/// </summary>
		[DefaultValue(false)]
		public bool NurBDE
		{
			get { return nurBDE; }
			set { nurBDE = value; }
		}

		/// <summary>
		/// Die Maske, in der die Positionen der Liste bearbeitet werden.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITreeListViewItemEditForm EditForm { get; set; }

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Ohne KontextmenüAnzeigen öffnet der rechte Mausklick kein Menü.
			ContextMenu menü = this.ContextMenu;
			if (!kontextmenüAnzeigen)
				this.ContextMenu = null;
			base.OnMouseUp(e);
			this.ContextMenu = menü;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && !kontextmenüAnzeigen)
			{
				ContextMenu menü = this.ContextMenu;
				this.ContextMenu = null;
				base.OnMouseDown(e);
				this.ContextMenu = menü;
				return;
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Füllt die Liste mit allen Positionen des Auftrags als Baum (bei NurBDE nur seine Arbeitsgänge).
		/// </summary>
		public void FertigungsauftragAnzeigen(Fertigungsauftrag auftrag)
		{
			FertigungsauftragAnzeigen(auftrag, nurBDE ? new ArrayList { FAPositionsTyp.Arbeitsgang } : null);
		}

		/// <summary>
		/// Füllt die Liste mit den Positionen des Auftrags; mit typen (Positionstypen) nur die Positionen dieser Typen, als flache Liste.
		/// </summary>
		public void FertigungsauftragAnzeigen(Fertigungsauftrag auftrag, ArrayList typen)
		{
			this.auftrag = auftrag;
			this.typen = typen;
			BeginUpdate();
			try
			{
				Empty();
				if (auftrag != null && auftrag.HauptPosition != null)
				{
					if (typen == null)
						Items.Add(ErzeugeItem(auftrag.HauptPosition, true));
					else
						foreach (FertigungsauftragPosition pos in auftrag.GetAllePositionen(typen))
							Items.Add(ErzeugeItem(pos, false));
				}
			}
			finally
			{
				EndUpdate();
			}
			Aktualisiert();
		}

		/// <summary>
		/// Füllt die Liste neu aus dem angezeigten Auftrag. aufgeklapptBehalten: die aufgeklappten Zeilen bleiben offen;
		/// position: diese Position wird danach ausgewählt (null: keine).
		/// </summary>
		public void aktualisiereTreeLV(FertigungsauftragPosition position, bool aufgeklapptBehalten)
		{
			FertigungsauftragListViewItemAufgeklapptMerker merker = aufgeklapptBehalten ? new FertigungsauftragListViewItemAufgeklapptMerker(this) : null;
			FertigungsauftragAnzeigen(auftrag, typen);
			if (merker != null)
				merker.Aufklappen(this);
			if (position != null)
			{
				TreeListViewItem item = Suchen(Items, position.ID);
				if (item != null)
				{
					SelectedItems.Clear();
					item.Selected = true;
					item.EnsureVisible();
				}
			}
		}

		/// <summary>
		/// Schreibt die Spalten der Zeile neu aus ihrer Position; mitUnterpositionen: auch die ihrer Unterzeilen.
		/// </summary>
		public void PositionAktualisieren(TreeListViewItem item, bool mitUnterpositionen)
		{
			if (item == null)
				return;
			SpaltenSetzen(item);
			if (mitUnterpositionen)
				foreach (TreeListViewItem unter in item.Items)
					PositionAktualisieren(unter, true);
			Aktualisiert();
		}

		/// <summary>
		/// Nimmt die Zeile (mit ihren Unterzeilen) aus der Liste.
		/// </summary>
		public void PositionLöschen(TreeListViewItem item)
		{
			if (item == null)
				return;
			if (item.Parent != null)
				item.Parent.Items.Remove(item);
			else
				Items.Remove(item);
			Aktualisiert();
		}

		private void Aktualisiert()
		{
			if (OnUpdate != null)
				OnUpdate(this, EventArgs.Empty);
		}

		private TreeListViewItem ErzeugeItem(FertigungsauftragPosition pos, bool mitUnterpositionen)
		{
			TreeListViewItem item = new TreeListViewItem(new string[9]);
			item.Tag = pos;
			SpaltenSetzen(item);
			if (mitUnterpositionen && pos.UnterPositionen != null)
				foreach (FertigungsauftragPosition unter in pos.UnterPositionen)
					item.Items.Add(ErzeugeItem(unter, true));
			return item;
		}

		private static void SpaltenSetzen(TreeListViewItem item)
		{
			FertigungsauftragPosition pos = item.Tag as FertigungsauftragPosition;
			if (pos == null)
				return;
			item.SubItems[SpPosition].Text = pos.PositionsNummerText;
			item.SubItems[SpBezeichnung].Text = pos.Bezeichnung;
			item.SubItems[SpTyp].Text = pos.Typ != null ? pos.Typ.Bezeichnung : "";
			ArbeitsgangStatus status = pos.Typ == FAPositionsTyp.Arbeitsgang ? ArbeitsgangStatus.GetByID(pos.Status) : null;
			item.SubItems[SpStatus].Text = status != null ? status.Bezeichnung : "";
			item.SubItems[SpSoll].Text = Wert(pos.SollMenge);
			item.SubItems[SpIst].Text = Wert(pos.IstMenge);
			item.SubItems[SpGut].Text = Wert(pos.Gutmenge);
			item.SubItems[SpAusschuss].Text = Wert(pos.Ausschuss);
			item.SubItems[SpEinheit].Text = pos.SollMenge != null && pos.SollMenge.AktEinheit != null ? pos.SollMenge.AktEinheit.ToString() : "";
		}

		private static string Wert(WertEinheit we)
		{
			return we != null ? we.Wert.ToString("0.####") : "";
		}

		private static TreeListViewItem Suchen(TreeListViewItemCollection items, int positionID)
		{
			foreach (TreeListViewItem item in items)
			{
				FertigungsauftragPosition pos = item.Tag as FertigungsauftragPosition;
				if (pos != null && pos.ID == positionID)
					return item;
				TreeListViewItem gefunden = Suchen(item.Items, positionID);
				if (gefunden != null)
					return gefunden;
			}
			return null;
		}
	}
}
