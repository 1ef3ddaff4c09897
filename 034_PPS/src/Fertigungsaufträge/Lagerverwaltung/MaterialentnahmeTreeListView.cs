/*
 * Shows a production order's position tree for material withdrawal. PositionenAnzeigen clears the
 * view and calls ShowStruktur, which walks the positions recursively from the main position and
 * keeps only technology, work-step and material positions. For each kept position ShowStruktur
 * finds the matching material or assembly assignment and its newest withdrawal proposal, and
 * stores all three in a UserData tag. UpdateTreeListViewItem then fills the item's cells and
 * colour from that tag, using the order stored by PositionenAnzeigen to read quantities already
 * withdrawn. Children are ordered by position number through FertigungsauftragListViewComparer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.TreeListView;
using System.Collections;
using System.Drawing;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Einrichtung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.PPSUtils;
using WaWi.Artikel.Lagerverwaltung;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Summary description for MaterialentnahmeTreeListView.
	/// </summary>
	[DesignerCategory("Form")]
	public class MaterialentnahmeTreeListView : WindowsControlLibrary.SpecialControls.EditableTreeListView
	{

		/// <summary>
		/// Set by PositionenAnzeigen and passed to GetEntnommeneMenge in UpdateTreeListViewItem, so
		/// refreshing an item before the tree has been filled once works with a null order.
		/// </summary>
		private Fertigungsauftrag auftrag = null;

		/// <summary>
		/// Both settings objects are fetched on first access through AktEinrichtungen and
		/// AktPPSEinrichtung and then kept for the lifetime of the control.
		/// </summary>
		private ZephirEinrichtung aktEinrichtung = null;
		private PPSEinrichtung aktPPSEintrichtung = null;

		public MaterialentnahmeTreeListView(System.ComponentModel.IContainer container)
		{
			// Adding the control to the designer container lets the container dispose it together
			// with its owner.
			container.Add(this);

			///
			/// Windows.Forms Designer Unterstützung erforderlich
			///
			InitializeComponent();

			// Only this constructor removes the new, edit and delete entries from the context
			// menu; the parameterless constructor keeps them.
			ContextMenu.MenuItems.Remove(this.menuNeu);
			ContextMenu.MenuItems.Remove(this.menuBearbeiten);
			ContextMenu.MenuItems.Remove(this.menuLöschen);
		}

		public MaterialentnahmeTreeListView()
		{
			//
			// Erforderlich für die Windows.Forms-Klassengestaltung
			//
			InitializeComponent();
		}

		private ZephirEinrichtung AktEinrichtungen
		{
			get
			{
				if (aktEinrichtung == null)
				{
					return aktEinrichtung = ZephirEinrichtung.GetEinrichtung();
				}
				return aktEinrichtung;
			}
		}


		private PPSEinrichtung AktPPSEinrichtung
		{
			get
			{
				if (aktPPSEintrichtung == null)
				{
					return aktPPSEintrichtung = PPSEinrichtung.GetEinrichtung();
				}
				return aktPPSEintrichtung;
			}
		}

		private string FormatString
		{
			get { return "N" + AktEinrichtungen.MengenAngabenNKS_PPS.ToString(); }
		}

		public MatZuordnungBase SelectedMatZuordnungBase
		{
			get
			{
				// Returns null unless exactly one item is selected and its Tag is a UserData; the
				// two properties below follow the same rule.
				if (this.SelectedItems != null && this.SelectedItems.Count == 1)
				{
					UserData ud = SelectedItems[0].Tag as UserData;
					if (ud == null)
						return null;
					return ud.MatZuordnungBase;
				}
				return null;
			}
		}

		public Entnahmevorschlag SelectedEntnahmevorschlag
		{
			get
			{
				if (this.SelectedItems != null && this.SelectedItems.Count == 1)
				{
					UserData ud = SelectedItems[0].Tag as UserData;
					if (ud == null)
						return null;
					return ud.Entnahmevorschlag;
				}
				return null;
			}
		}

		public FertigungsauftragPosition SelectedFertigungsauftragPosition
		{
			get
			{
				if (this.SelectedItems != null && this.SelectedItems.Count == 1)
				{
					UserData ud = SelectedItems[0].Tag as UserData;
					if (ud == null)
						return null;
					return ud.FertigungsauftragPosition;
				}
				return null;
			}
		}

		/// <summary>
		/// Tag of every item built by ShowStruktur: the order position, plus the material or
		/// assembly assignment and the newest withdrawal proposal where they were found; either of
		/// the last two may be null.
		/// </summary>
		internal class UserData
		{
			public readonly FertigungsauftragPosition fap;
			public readonly PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase matPos;
			public readonly Entnahmevorschlag ev;

			public UserData(FertigungsauftragPosition fap, PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase matPos, Entnahmevorschlag ev)
			{
				this.fap = fap;
				this.matPos = matPos;
				this.ev = ev;
			}

			public FertigungsauftragPosition FertigungsauftragPosition
			{
				get
				{
					return fap;
				}
			}

			public PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase MatZuordnungBase
			{
				get
				{
					return matPos;
				}
			}

			public Entnahmevorschlag Entnahmevorschlag
			{
				get
				{
					return ev;
				}
			}
		}

		/// <summary>
		/// zeigt alle Positionen eines Auftrages an
		/// </summary>
		/// <param name="auftrag"></param>
		/// <param name="matSchein"></param>
		public void PositionenAnzeigen(Fertigungsauftrag auftrag, Materialentnahmeschein matSchein)
		{
			this.auftrag = auftrag;			
			BeginUpdate();
			Items.Clear();
			ShowStruktur(auftrag.HauptPosition, null);
			// ShowStruktur has already sorted the deeper levels; this loop sorts the direct
			// children of each root item once the whole tree exists.
			foreach (TreeListViewItem tlvi in Items)
			{
				SortTreeListViewItems(tlvi);
			}
			this.ExpandAll();
			EndUpdate();
		}

		/// <summary>
		/// zeigt die auftragsrelevante Struktur der Hauptposition an
		/// </summary>
		/// <param name="fap"></param>
		/// <param name="parentItem"></param>
		private void ShowStruktur(FertigungsauftragPosition fap, TreeListViewItem parentItem)
		{
			// A position of any other type is dropped together with its whole subtree, because the
			// recursion into children only happens after this check.
			if (fap == null)
				return;
			if (fap.Typ != FAPositionsTyp.Technologie &&
				fap.Typ != FAPositionsTyp.Arbeitsgang &&
				fap.Typ != FAPositionsTyp.Material)
				return;

			// Item erstellen
			TreeListViewItem tli;
			// One empty string per column, so every SubItems[column.Index] written in
			// UpdateTreeListViewItem exists.
			tli = new TreeListViewItem(new string[Columns.Count], false);

			PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase matPos = null;
			if (fap.TechPosition != null)
			{
				// For a material position, the first assignment whose MatZuOrdnungID equals the
				// position's TechPosMatZuordnungID is used.
				if (fap.Typ == FAPositionsTyp.Material && fap.TechPosition.MaterialCollection.Count > 0)
				{
					foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition mp in fap.TechPosition.MaterialCollection)
					{
						if (mp.MatZuOrdnungID == fap.TechPosMatZuordnungID)
						{
							matPos = mp;
							break;
						}
					}
				}
				else if (fap.Typ == FAPositionsTyp.Technologie && fap.TechPosition.BaugruppenCollection.Count > 0)
				{
					// For a technology position, the first assembly assignment whose VariantenID
					// equals the variant of the position's article is used.
					foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bp in fap.TechPosition.BaugruppenCollection)
					{
						if (bp.VariantenID == fap.WaWiArtikel.VariantenID)
						{
							matPos = bp;
							break;
						}
					}
				}
			}
			Entnahmevorschlag ev = null;
			if (matPos != null)
			{
				// Proposals are loaded only when an assignment was found; otherwise ev stays null
				// and the item shows no stock place or quantities.
				EntnahmevorschlagCollection colEvs = EntnahmevorschlagCollection.Load(matPos);
				if (colEvs != null && colEvs.Count > 0)
				{
					//
					//Hier den neuesten Entnahmevorschlag Wählen. In der Vergangenheit konnte es zu mehreren Entnahmevorschlägen zu einer MatZuOrdnung kommen. Mehrere Entnahmevorschlage zu einer MatZuOrdnung sind aber unzulässig.
					ev = colEvs[colEvs.Count - 1];
				}
			}
			// UserData anlegen und dem Item zuweisen
			tli.Tag = new UserData(fap, matPos, ev);
			// The cells are filled before the item is attached to its parent or to the root list.
			UpdateTreeListViewItem(tli);


			if (parentItem != null)
				parentItem.Items.Add(tli);
			else
				Items.Add(tli);

			//Unterpositionen einfügen
			foreach (FertigungsauftragPosition fapChild in fap.UnterPositionen)
			{
				ShowStruktur(fapChild, tli);
			}
			//letzter Punkt wurde nicht mit UnterPositionen gelöscht

			if (fap.Typ == FAPositionsTyp.Arbeitsgang && tli.Items.Count == 0)
			{

				// Whether a work step has any child that is shown is only known after the
				// recursion, so an empty work step is added first and then removed again here.
				parentItem.Items.Remove(tli);
			}
			// Sorts this item's direct children now that all of them have been inserted.
			SortTreeListViewItems(tli);
		}

		public void UpdateTreeListViewItem(TreeListViewItem tlvi)
		{
			// Items without a UserData tag are left unchanged.
			UserData userdata = tlvi.Tag as UserData;
			if (userdata == null)
			{
				return;
			}
			FertigungsauftragPosition fap = userdata.FertigungsauftragPosition;
			MatZuordnungBase matZO = userdata.MatZuordnungBase;
			Entnahmevorschlag ev = userdata.Entnahmevorschlag;

			if (fap != null)
			{
				tlvi.SubItems[chTree.Index].Text = fap.Typ.Bezeichnung;
				tlvi.SubItems[chNr.Index].Text = fap.PositionsNummerText;
				tlvi.SubItems[chBezeichnung.Index].Text = fap.Bezeichnung;
				// Sets the colour by position type: work steps get the work-step colour, while
				// technology and material positions get the technology colour. Items with a
				// material or assembly assignment get a second colour call further down.
				SetTreeListViewItemColor(tlvi, fap.Typ == FAPositionsTyp.Arbeitsgang ? ItemTyp.ArbeitsgangTyp : ItemTyp.TechnologieTyp);
			}

			if (matZO is MaterialPosition)
			{
				MaterialPosition matPos = matZO as MaterialPosition;
				// The last argument is the only difference from the call used for the Sollmenge
				// column; this value feeds the proposal column and the colour.
				WertEinheit Benoetigt = fap.SollIstAbgleichMaterialMenge(matPos, null, true, true, true);
				// rest stays zero when there is no proposal, so such an item ends up in the colour
				// for material that has already been taken.
				WertEinheit rest = new WertEinheit(0, Benoetigt.AktEinheit);

				tlvi.SubItems[chRest.Index].Text = Format.NKSMinAnzeige(Benoetigt);

				if (ev != null)
				{
					// A VarID above 1 shows the full name of the storage place found by
					// LagerPlatzID; if that lookup returns null, the column stays empty.
					if (ev.VarID > 1)
					{
						LagerPlatz lp = LagerManager.GetLagerPlatz(ev.LagerPlatzID);
						if (lp != null)
						{
							tlvi.SubItems[chLager.Index].Text = lp.FullName;
						}
					}
					else
					{
						tlvi.SubItems[chLager.Index].Text = "-";
					}

					// The withdrawn quantity is recalculated from the order on every refresh and
					// written back into the proposal. Missing quantities become zero in the unit
					// of the required quantity, so the proposal holds no null quantities
					// afterwards.
					ev.BereitsEntnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(auftrag, matPos);
					if (ev.BereitsEntnommeneMenge == null)
					{
						ev.BereitsEntnommeneMenge = new WertEinheit(0, Benoetigt.AktEinheit);
					}
					if (ev.ZuEntnehmendeMenge == null)
					{
						ev.ZuEntnehmendeMenge = new WertEinheit(0, Benoetigt.AktEinheit);
					}

					rest = Benoetigt;

					// Negative values are shown as zero, e.g. -2.5 is shown as 0 and gives the
					// taken-material colour.
					if (rest.Wert < 0)
					{
						rest.Wert = 0;
					}

					tlvi.SubItems[chRest.Index].Text = Format.NKSMinAnzeige(rest);

					tlvi.SubItems[chEntnohmeneMenge.Index].Text = Format.NKSMinAnzeige(ev.BereitsEntnommeneMenge);

					tlvi.SubItems[chBenötigt.Index].Text = Format.NKSMinAnzeige(fap.SollIstAbgleichMaterialMenge(matPos, null, true, true, false));

					// Direct articles show an empty article number.
					tlvi.SubItems[chArtikelnummer.Index].Text = matPos.IsDirektArtikel ? "" : matPos.Artikel.Artikelnummer;
				}
				
				// A remainder of 0 or less gives FarbeEntnommenesMaterial; anything above gives
				// FarbeMaterial.
				PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, rest.Wert <= 0 ? AktPPSEinrichtung.FarbeEntnommenesMaterial : AktPPSEinrichtung.FarbeMaterial);
			}

			else if (matZO is BaugruppenPosition)
			{
				BaugruppenPosition baugPos = matZO as BaugruppenPosition;
				// Works like the material branch, with two differences: the article number comes
				// from the position's article, and an open remainder uses FarbeBaugruppen.
				WertEinheit Benoetigt = fap.SollIstAbgleichMaterialMenge(baugPos, null, true, true, true);
				WertEinheit rest = new WertEinheit(0, Benoetigt.AktEinheit);

				tlvi.SubItems[chRest.Index].Text = Format.NKSMinAnzeige(Benoetigt);
				
				if (ev != null)
				{
					if (ev.VarID > 1)
					{
						LagerPlatz lp = LagerManager.GetLagerPlatz(ev.LagerPlatzID);
						if (lp != null)
						{
							tlvi.SubItems[chLager.Index].Text = lp.FullName;
						}
					}
					else
					{
						tlvi.SubItems[chLager.Index].Text = "-";
					}

					ev.BereitsEntnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(auftrag, baugPos);
					if (ev.BereitsEntnommeneMenge == null)
					{
						ev.BereitsEntnommeneMenge = new WertEinheit(0, Benoetigt.AktEinheit);
					}
					if (ev.ZuEntnehmendeMenge == null)
					{
						ev.ZuEntnehmendeMenge = new WertEinheit(0, Benoetigt.AktEinheit);
					}

					rest = Benoetigt;

					if (rest.Wert < 0)
					{
						rest.Wert = 0;
					}

					tlvi.SubItems[chRest.Index].Text = Format.NKSMinAnzeige(rest);

					tlvi.SubItems[chEntnohmeneMenge.Index].Text = Format.NKSMinAnzeige(ev.BereitsEntnommeneMenge);

					tlvi.SubItems[chBenötigt.Index].Text = Format.NKSMinAnzeige(fap.SollIstAbgleichMaterialMenge(baugPos, null, true, true, false));

					tlvi.SubItems[chArtikelnummer.Index].Text = fap.WaWiArtikel.Artikelnummer;
				}
				
				PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, rest.Wert <= 0 ? AktPPSEinrichtung.FarbeEntnommenesMaterial : AktPPSEinrichtung.FarbeBaugruppen);
			}
		}

		/// <summary>
		/// sortiert die unmittelbaren Unterelemente des übergebenen TLVI
		/// </summary>
		/// <param name="tlvi"></param>
		private void SortTreeListViewItems(TreeListViewItem tlvi)
		{
			if (tlvi == null)
				return;
			// Only the direct children are sorted, each time by the number column in ascending
			// order.
			TreeListViewItemCollection items = tlvi.Items;
			items.Comparer = new FertigungsauftragListViewComparer();
			items.Comparer.Column = this.chNr.Index;
			items.Comparer.SortOrder = SortOrder.Ascending;
			items.Sort(false);
		}

		private class FertigungsauftragListViewComparer : ITreeListViewItemComparer
		{
			private int column;
			private SortOrder sortOrder;

			#region IListViewItemComparer Member

			public int Column
			{
				get
				{
					return this.column;
				}
				set
				{
					this.column = value;
				}
			}

			public SortOrder SortOrder
			{
				get
				{
					return this.sortOrder;
				}
				set
				{
					this.sortOrder = value;
				}
			}

			#endregion IListViewItemComparer Member

			#region IComparer Member

			/// <summary>
			/// Orders position numbers of the form "a" or "a-b". A number with fewer dash-separated
			/// parts comes first, then the first parts are compared as integers, then the second
			/// parts. In ascending order, "2" comes before "1-3" because it has fewer parts, and
			/// "3-2" comes before "3-10" because 2 &lt; 10 as numbers. Parts after the second are
			/// ignored. Any exception, such as a non-numeric part, makes the two items equal.
			/// Descending order reverses every result.
			/// </summary>
			public int Compare(object x, object y)
			{
				try
				{
					TreeListViewItem item1 = x as TreeListViewItem;
					TreeListViewItem item2 = y as TreeListViewItem;
					// Non-item arguments, or items lacking the sort column, count as equal.
					if (item1 == null || item2 == null || item1.SubItems.Count <= this.column || item2.SubItems.Count <= this.column)
						return 0;

					string leftValue = item1.SubItems[this.column].Text;
					string rightValue = item2.SubItems[this.column].Text;

					string[] leftArray = leftValue.Split('-');
					string[] rightArray = rightValue.Split('-');
					//Umbruch
					if (leftArray.Length < rightArray.Length)
					{
						return sortOrder == SortOrder.Ascending ? -1 : 1;
					}
					else
						if (leftArray.Length > rightArray.Length)
					{
						return (sortOrder == SortOrder.Ascending ? 1 : -1);
					}
					//Ende Umbruch
					if (leftArray.Length == 0)
						return 0;
					int left = Convert.ToInt32(leftArray[0]);
					int right = Convert.ToInt32(rightArray[0]);

					if (left < right)
					{
						return sortOrder == SortOrder.Ascending ? -1 : 1;
					}
					else
						if (left > right)
					{
						return (sortOrder == SortOrder.Ascending ? 1 : -1);
					}

					//Umbruch
					if (leftArray.Length == 1)
						return 0;
					left = Convert.ToInt32(leftArray[1]);
					right = Convert.ToInt32(rightArray[1]);

					if (left < right)
					{
						return sortOrder == SortOrder.Ascending ? -1 : 1;
					}
					else
						if (left > right)
					{
						return (sortOrder == SortOrder.Ascending ? 1 : -1);
					}
					return 0;
				}
				catch (Exception)
				{
					return 0;
				}
			}

			#endregion IComparer Member
		}

		/// <summary>
		/// Values start at 1, so MaterialTyp is 1 and ArbeitsgangTyp is 4; in this file only
		/// TechnologieTyp and ArbeitsgangTyp are passed to SetTreeListViewItemColor.
		/// </summary>
		public enum ItemTyp : int
		{
			MaterialTyp = 1,
			BaugruppenTyp,
			TechnologieTyp,
			ArbeitsgangTyp
		}

		#region Hilfsfunktionen

		private void SetTreeListViewItemColor(TreeListViewItem tlvi, MaterialentnahmeTreeListView.ItemTyp kennz)
		{
			// A value with no mapping leaves white. The same colour is set on the item and on
			// every subitem, so the whole row is tinted.
			Color color = Color.White;
			if (kennz == ItemTyp.TechnologieTyp)
			{
				color = AktPPSEinrichtung.FarbeTechnologie;
			}
			else if (kennz == ItemTyp.BaugruppenTyp)
			{
				color = AktPPSEinrichtung.FarbeBaugruppen;
			}
			else if (kennz == ItemTyp.MaterialTyp)
			{
				color = AktPPSEinrichtung.FarbeMaterial;
			}
			else if (kennz == ItemTyp.ArbeitsgangTyp)
			{
				color = AktPPSEinrichtung.FarbeArbeitsgang;
			}
			tlvi.BackColor = color;
			for (int i = 0; i < tlvi.SubItems.Count; i++)
			{
				tlvi.SubItems[i].BackColor = color;
			}
		}
		#endregion Hilfsfunktionen

		#region Component Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.chTree = new System.Windows.Forms.ColumnHeader();
			this.chRest = new System.Windows.Forms.ColumnHeader();
			this.chEntnohmeneMenge = new System.Windows.Forms.ColumnHeader();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chBenötigt = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// chTree
			// 
			this.chTree.Text = "Struktur";
			this.chTree.Width = 30;
			// 
			// chRest
			// 
			this.chRest.Text = "Entnahmevorschlag";
			this.chRest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			//chEntnohmeneMenge
			//
			this.chEntnohmeneMenge.Text = "bereits entnommen";
			this.chEntnohmeneMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			//chNr
			//
			this.chNr.Text = "Nr";
			this.chNr.Width = 30;
			//
			//chBezeichnung
			//
			this.chBezeichnung.Text = "Bezeichnung 1";
			this.chBezeichnung.Width = 200;
			//
			//chLager
			//
			this.chLager.Text = "Lager";
			this.chLager.Width = 30;
			//
			//chBenötigt
			//
			this.chBenötigt.Text = "Sollmenge laut FA";
			this.chBenötigt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			//chArtikelnummer
			//
			this.chArtikelnummer.Text = "Artikelnr.";
			// 
			// MaterialEntnahmeTreeListView
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chTree,
			this.chLager,
			this.chNr,
			this.chArtikelnummer,
			this.chBezeichnung,
			this.chRest,
			this.chEntnohmeneMenge,
			this.chBenötigt});
			this.SucheErmöglichen = true;
			this.ResumeLayout(false);
		}

		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Display order comes from Columns.AddRange in InitializeComponent (tree, stock place,
		/// number, article number, description, proposal, withdrawn, target quantity), not from
		/// this field order; cells are always addressed through each header's Index.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chTree;
		private System.Windows.Forms.ColumnHeader chRest;
		private System.Windows.Forms.ColumnHeader chEntnohmeneMenge;

		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chLager;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chBenötigt;

		private System.Windows.Forms.ColumnHeader chArtikelnummer;

		private System.ComponentModel.Container components = null;
		#endregion

	}
}
