/*
 * Builds a dialog for editing one production step of a manufacturing order. It shows an editable
 * copy of the step's time object and a start date. It also shows the currently planned time
 * windows, the step's stored resources with their costs, and two editable lists of setup and
 * processing resources. The constructor fills every section from summary rows for the technology
 * position. The list event handlers add, replace or remove rows through RessourcenAddDlg. After
 * the dialog closes, callers read the edited time object, the start date and the header IDs kept
 * as boxed ints in each list row's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Ressourcen;
using PPS.Ressourcen.Hilfsklassen;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung;
using Zeitobjekt = PPS.Planung.Zeitobjekt;

/// <summary>
/// The order, step, technology position and order position are set only by the parameterized
/// constructor; with the parameterless one they stay null and only the designer layout exists.
/// </summary>
public class RessourcenTauschenDialog : ZephirDialog
{
	private Fertigungsauftrag auftrag;
	private Arbeitsgang arbeitsgang;
	/// <summary>
	/// Kept for the run-count lookup at the end of the constructor.
	/// </summary>
	private TechnologiePosition techPos;
	/// <summary>
	/// Looked up from the order by the technology position's ID; besides the presence check, it is
	/// used only for the position number in the window title.
	/// </summary>
	private FertigungsauftragPosition fap;
	private IContainer components;
	private GroupBox gbDurchlaufzeiten;
	private ProduktionZeitEingabeControl ucZeit;
	private GroupBox gbGeplanteRessourcen;
	private WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView tlvRessourcen;
	private ColumnHeader chPosition;
	private ColumnHeader chRessourceP;
	private ColumnHeader chNameP;
	private ColumnHeader chKostenTA;
	private ColumnHeader chKostenTS;
	private ColumnHeader chKostenFix;
	private ColumnHeader chAttribut;
	private GroupBox gbRüsten;
	private WindowsControlLibrary.SpecialControls.EditableListView lvRüsten;
	private ColumnHeader chRessourceR;
	private ColumnHeader chNameR;
	private GroupBox gbBearbeiten;
	private WindowsControlLibrary.SpecialControls.EditableListView lvBearbeiten;
	private ColumnHeader chRessourceB;
	private ColumnHeader chNameB;
	private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtStart;
	private WindowsControlLibrary.BaseControls.ZephirLabel laBearbeitungszeit;
	private WindowsControlLibrary.BaseControls.ZephirLabel laRüstzeit;
	private WindowsControlLibrary.BaseControls.ZephirLabel laGesamtzeit;
	private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
	private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
	private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
	private WindowsControlLibrary.BaseControls.ZephirLabel laZeiten;
	private WindowsControlLibrary.BaseControls.ZephirLabel laStart;
	private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
	private WindowsControlLibrary.BaseControls.ZephirTextBox tbFaktor;
	/// <summary>
	/// Paired with the tree's IsSortable set to false and SortOrder None, so rows keep the order in
	/// which they are added.
	/// </summary>
	private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;

	public Zeitobjekt Zeitobjekt => ucZeit.ZeitObjekt;

	/// <summary>
	/// Returns the header IDs of the setup resources in list order; rows without a Tag are left
	/// out, and an empty list gives an empty array.
	/// </summary>
	public int[] RessourcenHeaderIDsRüst
	{
		get
		{
			List<int> ret = new List<int>();
			foreach (ListViewItem lvi in lvRüsten.Items)
			{
				if (lvi.Tag != null)
				{
					ret.Add((int)lvi.Tag);
				}
			}
			return ret.ToArray();
		}
	}

	/// <summary>
	/// Counterpart of RessourcenHeaderIDsRüst for the processing list. IDs come out in row order,
	/// so a replacement made through Bearbeiten, which is appended, moves that ID to the end.
	/// </summary>
	public int[] RessourcenHeaderIDsDurchlauf
	{
		get
		{
			List<int> ret = new List<int>();
			foreach (ListViewItem lvi in lvBearbeiten.Items)
			{
				if (lvi.Tag != null)
				{
					ret.Add((int)lvi.Tag);
				}
			}
			return ret.ToArray();
		}
	}

	/// <summary>
	/// Only the date part is returned; without a picker value the result is DateTime's default.
	/// </summary>
	public DateTime StartDatum
	{
		get
		{
			if (dtStart.ZephirValue != null)
			{
				// The time of day is dropped, for example a picker at 14:30 on some day yields
				// midnight of that day.
				return dtStart.ZephirValue.Date;
			}
			return default(DateTime);
		}
	}

	public RessourcenTauschenDialog()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Fills, in this order, the time editor, the window title, the planned windows and both
	/// resource lists from the summary rows, the stored resource tree, the start date and the run
	/// count.
	/// </summary>
	public RessourcenTauschenDialog(Fertigungsauftrag fa, TechnologiePosition tp)
	{
		InitializeComponent();
		auftrag = fa;
		// tp is dereferenced at once, so a null technology position fails here before any lookup.
		arbeitsgang = tp.Arbeitsgang;
		techPos = tp;
		// The step's time object is copied before it goes to the editor, so edits in ucZeit stay
		// local; callers read the edited copy through Zeitobjekt.
		Zeitobjekt tmp = new Zeitobjekt(arbeitsgang.Eigenleistung.Zeitobjekt);
		ucZeit.Init(tmp);
		ucZeit.EditMode = true;
		// The dialog cannot work without the order position for this technology position; a
		// missing one ends construction with an exception, so callers must be ready to catch it.
		fap = fa.FindFapByTechPosID(tp.ID);
		if (fap == null)
		{
			throw new ApplicationException(Sprachtools.Translate("Fertigungsauftragsposition nicht gefunden"));
		}
		// The placeholders take the step name, the order's full number and the position number.
		Text = Sprachtools.Translate("Arbeitgang {0} bearbeiten ({1}, Pos. {2})", arbeitsgang.Bezeichnung, fa.VolleNummer, fap.PositionsNummer);
		// Each summary row with both VonTermAG and BisTermAG set overwrites laGesamtzeit, so the
		// last such row decides the overall window shown.
		foreach (Hilfsklassen.FertigungsauftragPositionZusammenfassung item in Hilfsklassen.FertigungsauftragPositionZusammenfassung.GetZusammenfassungByTP(tp.ID))
		{
			// A default DateTime means no planned window; the label then keeps its designer text.
			if (item.BisTermAG > default(DateTime) && item.VonTermAG > default(DateTime))
			{
				// HH:mm gives 24-hour time, e.g. 07:05 or 16:30, after the culture's short date.
				laGesamtzeit.Text = item.VonTermAG.ToShortDateString() + " " + item.VonTermAG.ToString("HH:mm") + " - " + item.BisTermAG.ToShortDateString() + " " + item.BisTermAG.ToString("HH:mm");
			}
			// The start picker ends up at the earliest Von over all summary rows, including rows
			// of type NONE, which are skipped below.
			if (dtStart.ZephirValue == null || dtStart.ZephirValue.Date > item.Von)
			{
				// Only the picker's date is compared with the full Von. If the picker holds day D
				// at 10:00 and a row starts on D at 06:00, then D 00:00 > D 06:00 is false, so the
				// picker keeps its value.
				dtStart.ZephirValue = new ZephirDate(item.Von);
			}
			if (item.Bearbeitungstyp == Hilfsklassen.FertigungsauftragPositionZusammenfassung.NONE)
			{
				continue;
			}
			Label label = null;
			WindowsControlLibrary.SpecialControls.EditableListView editableListView = null;
			// num is the name column index and num2 the resource column index of whichever list
			// the row belongs to.
			int num;
			int num2;
			// TA rows feed the setup list and its label; TS rows feed the processing list.
			if (item.Bearbeitungstyp == Hilfsklassen.FertigungsauftragPositionZusammenfassung.TA)
			{
				label = laRüstzeit;
				editableListView = lvRüsten;
				num = chNameR.Index;
				num2 = chRessourceR.Index;
				// Only the setup list is unlocked here; the processing list relies on its designer
				// setting.
				editableListView.Protected = false;
			}
			else
			{
				// Rows whose type is neither NONE, TA nor TS are ignored entirely after the start
				// date has been taken from them.
				if (item.Bearbeitungstyp != Hilfsklassen.FertigungsauftragPositionZusammenfassung.TS)
				{
					continue;
				}
				label = laBearbeitungszeit;
				editableListView = lvBearbeiten;
				num = chNameB.Index;
				num2 = chRessourceB.Index;
			}
			// As with the overall window, the last row of each type with both dates set decides
			// what its label shows.
			if (item.Bis > default(DateTime) && item.Von > default(DateTime))
			{
				label.Text = item.Von.ToShortDateString() + " " + item.Von.ToString("HH:mm") + " - " + item.Bis.ToShortDateString() + " " + item.Bis.ToString("HH:mm");
			}
			if (dtStart.ZephirValue == null || dtStart.ZephirValue.Date > item.Von)
			{
				dtStart.ZephirValue = new ZephirDate(item.Von);
			}
			// Each row's Tag holds the resource header ID as a boxed int; RessourcenHeaderIDsRüst,
			// RessourcenHeaderIDsDurchlauf, Hinzufügen and Bearbeiten all cast it back with (int),
			// so it must stay an int.
			foreach (Hilfsklassen.RessZusammenfassung item2 in Hilfsklassen.RessZusammenfassung.GetRessZusammenfassung(item.RessourcenbelegungID))
			{
				// Sizing the array to the column count gives one subitem per column, so the
				// indices taken from the column headers below are valid.
				ListViewItem listViewItem = new ListViewItem(new string[editableListView.Columns.Count]);
				listViewItem.Tag = item2.RessourcenHeaderID;
				listViewItem.SubItems[num2].Text = item2.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(item2.Strukturtyp) + ")";
				listViewItem.SubItems[num].Text = item2.Bezeichnung;
				editableListView.Items.Add(listViewItem);
			}
		}
		// Positions count in steps of ten, for example 10, 20, 30; child rows extend them to forms
		// like "20-10".
		int num3 = 10;
		// Top-level rows follow the order of the step's resource collection.
		foreach (EigenleistungRessourcen ressource in arbeitsgang.Eigenleistung.Ressourcen)
		{
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem treeListViewItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvRessourcen.Columns.Count], false);
			// A dummy child makes the expand arrow appear; BeforeExpand replaces it with the real
			// sub-resources, loaded only when first opened.
			if (ressource.Ressource is IExpandable)
			{
				treeListViewItem.Items.Add("");
			}
			treeListViewItem.SubItems[chPosition.Index].Text = num3.ToString();
			treeListViewItem.SubItems[chRessourceP.Index].Text = ressource.Ressource.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(ressource.Ressource.StrukturTyp) + ")";
			treeListViewItem.SubItems[chNameP.Index].Text = ressource.Ressource.Bezeichnung;
			treeListViewItem.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(ressource.KostenFix);
			// Shows "setup / processing"; a flag only reads "ja" when the resource is also
			// considered during scheduling.
			treeListViewItem.SubItems[chAttribut.Index].Text = ((ressource.BeimTerminierenBerücksichtigen && ressource.Einrichter) ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein")) + " / " + ((ressource.BeimTerminierenBerücksichtigen && ressource.Bearbeiter) ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein"));
			// Cost display depends on Einrichter alone, unlike the attribute text above. A
			// resource with Einrichter true but not considered in scheduling shows "nein" there
			// yet still shows a setup cost.
			if (ressource.Einrichter)
			{
				treeListViewItem.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(ressource.KostenTAmin);
			}
			else
			{
				treeListViewItem.SubItems[chKostenTA.Index].Text = "-";
			}
			// Processing cost uses the wage rate for human resources and the machine rate
			// otherwise.
			if (ressource.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(ressource.Ressource.StrukturTyp))
			{
				treeListViewItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(ressource.KostenTSminLohn);
			}
			else if (ressource.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(ressource.Ressource.StrukturTyp))
			{
				treeListViewItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(ressource.KostenTSminMasch);
			}
			else
			{
				treeListViewItem.SubItems[chKostenTS.Index].Text = "-";
			}
			// The EigenleistungRessourcen Tag is what tlvRessourcen_BeforeExpand checks to decide
			// whether a row can load children.
			treeListViewItem.Tag = ressource;
			tlvRessourcen.Items.Add(treeListViewItem);
			num3 += 10;
		}
		// A start date in the past, or none at all, is moved to five minutes after the database
		// server time, so the step is never offered for rescheduling into the past.
		if (dtStart.ZephirValue == null || dtStart.ZephirValue.Date < User.Current.Datenbankverbindung.GetDateTime())
		{
			dtStart.ZephirValue = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime().AddMinutes(5.0));
		}
		// The quantity is truncated to an int for display.
		tbFaktor.Text = ((int)Einplaner.MengeBestimmen(techPos.ID, auftrag)).ToString() ?? "";
	}

	/// <summary>
	/// Rebuilds the children of an expandable resource on every expand, so clearing first avoids
	/// duplicate rows. Children inherit the parent's attribute text, and the human or machine
	/// choice is made from the parent resource's type, not the child's.
	/// </summary>
	private void UnterRessourcenEinfügen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviParent, EigenleistungRessourcen elr)
	{
		tlviParent.Items.Clear();
		// Children keep the order returned by ReferenzierteObjekteLaden.
		tlviParent.Items.Sortable = false;
		// Child positions extend the parent's text. Under parent "20" the children become "20-10",
		// "20-20" and so on.
		int num = 10;
		// The cast holds because the only caller invokes this after checking that elr.Ressource is
		// IExpandable.
		foreach (IRessourcenInterface item in ((IExpandable)(object)elr.Ressource).ReferenzierteObjekteLaden())
		{
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem treeListViewItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvRessourcen.Columns.Count], false);
			treeListViewItem.SubItems[chRessourceP.Index].Text = item.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(item.StrukturTyp) + ")";
			treeListViewItem.SubItems[chNameP.Index].Text = item.Bezeichnung;
			treeListViewItem.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(item.Kostenobjekt.KostenFix);
			// Children copy the parent's setup/processing text; their own flags are not consulted.
			treeListViewItem.SubItems[chAttribut.Index].Text = tlviParent.SubItems[chAttribut.Index].Text;
			treeListViewItem.SubItems[chPosition.Index].Text = Sprachtools.Translate("{0}-{1}", tlviParent.SubItems[chPosition.Index].Text, num.ToString());
			if (elr.Einrichter)
			{
				// For children the setup column shows the cost object's KostenTS, while top-level
				// rows show the link's KostenTAmin.
				treeListViewItem.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(item.Kostenobjekt.KostenTS);
			}
			else
			{
				treeListViewItem.SubItems[chKostenTA.Index].Text = "-";
			}
			if (elr.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
			{
				treeListViewItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(item.Kostenobjekt.KostenTPLohn);
			}
			else if (elr.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
			{
				treeListViewItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(item.Kostenobjekt.KostenTPMasch);
			}
			else
			{
				treeListViewItem.SubItems[chKostenTS.Index].Text = "-";
			}
			// Children are tagged with the resource itself, not an EigenleistungRessourcen.
			// tlvRessourcen_BeforeExpand therefore ignores them, and the tree stays two levels
			// deep.
			treeListViewItem.Tag = item;
			tlviParent.Items.Add(treeListViewItem);
			num += 10;
		}
	}

	/// <summary>
	/// Runs before each expand of a tree row and reloads the real sub-resources in place of the
	/// dummy child added by the constructor.
	/// </summary>
	private void tlvRessourcen_BeforeExpand(object sender, WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventArgs e)
	{
		WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item = e.Item;
		if (item.Tag != null && item.Tag is EigenleistungRessourcen)
		{
			EigenleistungRessourcen eigenleistungRessourcen = item.Tag as EigenleistungRessourcen;
			if (eigenleistungRessourcen.Ressource is IExpandable)
			{
				UnterRessourcenEinfügen(item, eigenleistungRessourcen);
			}
		}
	}

	/// <summary>
	/// These six handlers pass each list's delete, add and edit events to the shared helpers,
	/// together with the list that raised the event.
	/// </summary>
	private void lvRüsten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
	{
		Löschen(lvRüsten);
	}

	private void lvRüsten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
	{
		Hinzufügen(lvRüsten);
	}

	private void lvRüsten_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
	{
		Bearbeiten(lvRüsten);
	}

	private void lvBearbeiten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
	{
		Löschen(lvBearbeiten);
	}

	private void lvBearbeiten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
	{
		Hinzufügen(lvBearbeiten);
	}

	private void lvBearbeiten_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
	{
		Bearbeiten(lvBearbeiten);
	}

	/// <summary>
	/// Removes the first selected row and then selects the row now at that index, or the new last
	/// row; when the list becomes empty, nothing is selected.
	/// </summary>
	private void Löschen(WindowsControlLibrary.SpecialControls.EditableListView lv)
	{
		int num = ((lv.SelectedIndices.Count > 0) ? lv.SelectedIndices[0] : (-1));
		if (lv.SelectedIndices.Count > 0)
		{
			lv.Items.RemoveAt(num);
			// With three rows, deleting index 2 leaves two rows; since 1 < 2, row 1 gets selected.
			// Deleting the only row leaves num at -1.
			if (lv.Items.Count - 1 < num)
			{
				num = lv.Items.Count - 1;
			}
			if (num > -1)
			{
				lv.Items[num].Selected = true;
			}
		}
	}

	/// <summary>
	/// The IDs already in the list are passed to the add dialog; the last argument tells it whether
	/// resources are being chosen for processing rather than setup.
	/// </summary>
	private void Hinzufügen(WindowsControlLibrary.SpecialControls.EditableListView lv)
	{
		// Rows without a Tag are left out, the same way as in the public ID properties.
		List<int> list = new List<int>();
		foreach (ListViewItem item in lv.Items)
		{
			if (item.Tag != null)
			{
				list.Add((int)item.Tag);
			}
		}
		using RessourcenAddDlg ressourcenAddDlg = new RessourcenAddDlg(null, arbeitsgang, list, lv == lvBearbeiten);
		// Cancel, or OK without a chosen resource, leaves the list unchanged. The using
		// declaration disposes the add dialog only after CreateNewListViewItem has read its
		// resource.
		if (ressourcenAddDlg.ShowDialog(this) == DialogResult.OK && ressourcenAddDlg.Ressource != null)
		{
			CreateNewListViewItem(lv, ressourcenAddDlg);
		}
	}

	/// <summary>
	/// Replaces the selected row: the old row is removed only after the add dialog returns OK with
	/// a resource, and only if that row carries an ID. The new row is appended at the end, so the
	/// list order changes.
	/// </summary>
	private void Bearbeiten(WindowsControlLibrary.SpecialControls.EditableListView lv)
	{
		// The selected index is captured before the modal dialog opens and is used afterwards to
		// remove the old row.
		int num = ((lv.SelectedIndices.Count > 0) ? lv.SelectedIndices[0] : (-1));
		List<int> list = new List<int>();
		foreach (ListViewItem item in lv.Items)
		{
			if (item.Tag != null)
			{
				list.Add((int)item.Tag);
			}
		}
		using RessourcenAddDlg ressourcenAddDlg = new RessourcenAddDlg(null, arbeitsgang, list, lv == lvBearbeiten);
		if (ressourcenAddDlg.ShowDialog(this) == DialogResult.OK && ressourcenAddDlg.Ressource != null)
		{
			// With no selection num is -1, so the edit works as a plain add. Editing row 0 of
			// three removes it and appends the replacement as the new row 2.
			if (num > -1 && lv.Items[num].Tag != null)
			{
				lv.Items.RemoveAt(num);
			}
			CreateNewListViewItem(lv, ressourcenAddDlg);
		}
	}

	/// <summary>
	/// Which column pair is filled depends on the target list, because the setup and processing
	/// lists use separate column headers.
	/// </summary>
	private void CreateNewListViewItem(ListView lv, RessourcenAddDlg dlg)
	{
		ListViewItem listViewItem = new ListViewItem(new string[lv.Columns.Count]);
		// Storing the header ID as a boxed int keeps the Tag rule that the ID properties and the
		// helpers rely on when they cast with (int).
		listViewItem.Tag = dlg.Ressource.RessourcenHeaderID;
		// Any list other than lvBearbeiten is filled through the setup column headers.
		if (lv == lvBearbeiten)
		{
			listViewItem.SubItems[chRessourceB.Index].Text = dlg.Ressource.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(dlg.Ressource.StrukturTyp) + ")";
			listViewItem.SubItems[chNameB.Index].Text = dlg.Ressource.Bezeichnung;
		}
		else
		{
			listViewItem.SubItems[chRessourceR.Index].Text = dlg.Ressource.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(dlg.Ressource.StrukturTyp) + ")";
			listViewItem.SubItems[chNameR.Index].Text = dlg.Ressource.Bezeichnung;
		}
		lv.Items.Add(listViewItem);
	}

	/// <summary>
	/// Only the designer container is disposed here; everything else is left to the base dialog.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the controls and wires the tree's BeforeExpand and both lists' edit events. Both
	/// constructors call it first, because every later step writes into these controls.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPS.Planung.Kapazitätsplanung.Einplanung.RessourcenTauschenDialog));
		this.treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
		this.gbDurchlaufzeiten = new System.Windows.Forms.GroupBox();
		this.tbFaktor = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.laBearbeitungszeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.laRüstzeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.laGesamtzeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.laZeiten = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.laStart = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.dtStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
		this.ucZeit = new PPS.Planung.Arbeitsgänge.ProduktionZeitEingabeControl();
		this.gbGeplanteRessourcen = new System.Windows.Forms.GroupBox();
		this.tlvRessourcen = new WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView();
		this.chPosition = new System.Windows.Forms.ColumnHeader();
		this.chRessourceP = new System.Windows.Forms.ColumnHeader();
		this.chNameP = new System.Windows.Forms.ColumnHeader();
		this.chKostenTA = new System.Windows.Forms.ColumnHeader();
		this.chKostenTS = new System.Windows.Forms.ColumnHeader();
		this.chKostenFix = new System.Windows.Forms.ColumnHeader();
		this.chAttribut = new System.Windows.Forms.ColumnHeader();
		this.gbRüsten = new System.Windows.Forms.GroupBox();
		this.lvRüsten = new WindowsControlLibrary.SpecialControls.EditableListView();
		this.chRessourceR = new System.Windows.Forms.ColumnHeader();
		this.chNameR = new System.Windows.Forms.ColumnHeader();
		this.gbBearbeiten = new System.Windows.Forms.GroupBox();
		this.lvBearbeiten = new WindowsControlLibrary.SpecialControls.EditableListView();
		this.chRessourceB = new System.Windows.Forms.ColumnHeader();
		this.chNameB = new System.Windows.Forms.ColumnHeader();
		this.buttonPanel.SuspendLayout();
		this.gbDurchlaufzeiten.SuspendLayout();
		this.gbGeplanteRessourcen.SuspendLayout();
		this.gbRüsten.SuspendLayout();
		this.gbBearbeiten.SuspendLayout();
		base.SuspendLayout();
		this.buAbbrechen.Location = new System.Drawing.Point(516, 8);
		this.buOK.Location = new System.Drawing.Point(428, 8);
		this.buttonPanel.Location = new System.Drawing.Point(0, 640);
		this.buttonPanel.Size = new System.Drawing.Size(602, 40);
		this.treeListViewItemCollectionComparer1.Column = 0;
		this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
		this.gbDurchlaufzeiten.Controls.Add(this.tbFaktor);
		this.gbDurchlaufzeiten.Controls.Add(this.zephirLabel4);
		this.gbDurchlaufzeiten.Controls.Add(this.laBearbeitungszeit);
		this.gbDurchlaufzeiten.Controls.Add(this.laRüstzeit);
		this.gbDurchlaufzeiten.Controls.Add(this.laGesamtzeit);
		this.gbDurchlaufzeiten.Controls.Add(this.zephirLabel3);
		this.gbDurchlaufzeiten.Controls.Add(this.zephirLabel2);
		this.gbDurchlaufzeiten.Controls.Add(this.zephirLabel1);
		this.gbDurchlaufzeiten.Controls.Add(this.laZeiten);
		this.gbDurchlaufzeiten.Controls.Add(this.laStart);
		this.gbDurchlaufzeiten.Controls.Add(this.dtStart);
		this.gbDurchlaufzeiten.Controls.Add(this.ucZeit);
		this.gbDurchlaufzeiten.Location = new System.Drawing.Point(0, 0);
		this.gbDurchlaufzeiten.Name = "gbDurchlaufzeiten";
		this.gbDurchlaufzeiten.Size = new System.Drawing.Size(600, 368);
		this.gbDurchlaufzeiten.TabIndex = 1001;
		this.gbDurchlaufzeiten.TabStop = false;
		this.gbDurchlaufzeiten.Text = "Durchlaufzeiten";
		this.tbFaktor.BackColor = System.Drawing.Color.Beige;
		this.tbFaktor.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbFaktor.Location = new System.Drawing.Point(534, 264);
		this.tbFaktor.Name = "tbFaktor";
		this.tbFaktor.Protected = true;
		this.tbFaktor.ReadOnly = true;
		this.tbFaktor.Size = new System.Drawing.Size(58, 21);
		this.tbFaktor.TabIndex = 11;
		this.tbFaktor.TabStop = false;
		this.tbFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.zephirLabel4.Location = new System.Drawing.Point(320, 264);
		this.zephirLabel4.Name = "zephirLabel4";
		this.zephirLabel4.Size = new System.Drawing.Size(177, 21);
		this.zephirLabel4.TabIndex = 10;
		this.zephirLabel4.Text = "Durchführungen AG (Faktor TP)";
		this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.laBearbeitungszeit.Location = new System.Drawing.Point(320, 342);
		this.laBearbeitungszeit.Name = "laBearbeitungszeit";
		this.laBearbeitungszeit.Size = new System.Drawing.Size(11, 21);
		this.laBearbeitungszeit.TabIndex = 9;
		this.laBearbeitungszeit.Text = "-";
		this.laBearbeitungszeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.laRüstzeit.Location = new System.Drawing.Point(320, 316);
		this.laRüstzeit.Name = "laRüstzeit";
		this.laRüstzeit.Size = new System.Drawing.Size(11, 21);
		this.laRüstzeit.TabIndex = 8;
		this.laRüstzeit.Text = "-";
		this.laRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.laGesamtzeit.Location = new System.Drawing.Point(320, 290);
		this.laGesamtzeit.Name = "laGesamtzeit";
		this.laGesamtzeit.Size = new System.Drawing.Size(65, 21);
		this.laGesamtzeit.TabIndex = 7;
		this.laGesamtzeit.Text = "unbekannt";
		this.laGesamtzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.zephirLabel3.Location = new System.Drawing.Point(176, 342);
		this.zephirLabel3.Name = "zephirLabel3";
		this.zephirLabel3.Size = new System.Drawing.Size(99, 21);
		this.zephirLabel3.TabIndex = 6;
		this.zephirLabel3.Text = "Bearbeitungszeit TP";
		this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.zephirLabel2.Location = new System.Drawing.Point(176, 316);
		this.zephirLabel2.Name = "zephirLabel2";
		this.zephirLabel2.Size = new System.Drawing.Size(51, 21);
		this.zephirLabel2.TabIndex = 5;
		this.zephirLabel2.Text = "Rüstzeit TS";
		this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.zephirLabel1.Location = new System.Drawing.Point(176, 290);
		this.zephirLabel1.Name = "zephirLabel1";
		this.zephirLabel1.Size = new System.Drawing.Size(60, 21);
		this.zephirLabel1.TabIndex = 4;
		this.zephirLabel1.Text = "TQ bis TT";
		this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.laZeiten.Location = new System.Drawing.Point(8, 290);
		this.laZeiten.Name = "laZeiten";
		this.laZeiten.Size = new System.Drawing.Size(110, 21);
		this.laZeiten.TabIndex = 3;
		this.laZeiten.Text = "Aktuelle Planzeiten";
		this.laZeiten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.laStart.Location = new System.Drawing.Point(8, 264);
		this.laStart.Name = "laStart";
		this.laStart.Size = new System.Drawing.Size(145, 21);
		this.laStart.TabIndex = 2;
		this.laStart.Text = "Startzeitpunkt TS, bzw. TP";
		this.laStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.dtStart.Algorithmus = 0;
		this.dtStart.CustomFormat = null;
		this.dtStart.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.dtStart.LeftAllign = false;
		this.dtStart.Location = new System.Drawing.Point(176, 264);
		this.dtStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		this.dtStart.Name = "dtStart";
		this.dtStart.Protected = false;
		this.dtStart.Size = new System.Drawing.Size(141, 20);
		this.dtStart.TabIndex = 1;
		this.dtStart.TopAllign = false;
		this.ucZeit.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.ucZeit.Location = new System.Drawing.Point(8, 15);
		this.ucZeit.Name = "ucZeit";
		this.ucZeit.Size = new System.Drawing.Size(584, 240);
		this.ucZeit.TabIndex = 0;
		this.gbGeplanteRessourcen.Controls.Add(this.tlvRessourcen);
		this.gbGeplanteRessourcen.Location = new System.Drawing.Point(0, 368);
		this.gbGeplanteRessourcen.Name = "gbGeplanteRessourcen";
		this.gbGeplanteRessourcen.Size = new System.Drawing.Size(600, 136);
		this.gbGeplanteRessourcen.TabIndex = 1002;
		this.gbGeplanteRessourcen.TabStop = false;
		this.gbGeplanteRessourcen.Text = "Im Arbeitsgang hinterlegte Ressourcen";
		this.tlvRessourcen.AllowColumnReorder = true;
		this.tlvRessourcen.BackColor = System.Drawing.Color.Beige;
		this.tlvRessourcen.CollapseOnDblClick = true;
		this.tlvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[7] { this.chPosition, this.chRessourceP, this.chNameP, this.chKostenTA, this.chKostenTS, this.chKostenFix, this.chAttribut });
		this.tlvRessourcen.Comparer = this.treeListViewItemCollectionComparer1;
		this.tlvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tlvRessourcen.GridLines = true;
		this.tlvRessourcen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.tlvRessourcen.HideSelection = false;
		this.tlvRessourcen.IsSortable = false;
		this.tlvRessourcen.Location = new System.Drawing.Point(8, 16);
		this.tlvRessourcen.Name = "tlvRessourcen";
		this.tlvRessourcen.NeuItemActivated = true;
		this.tlvRessourcen.Protected = true;
		this.tlvRessourcen.Size = new System.Drawing.Size(584, 112);
		this.tlvRessourcen.SpalteAnpassen = true;
		this.tlvRessourcen.SpaltenGeschützt = new int[7];
		this.tlvRessourcen.SucheErmöglichen = false;
		this.tlvRessourcen.TabIndex = 0;
		this.tlvRessourcen.UseCompatibleStateImageBehavior = false;
		this.tlvRessourcen.BeforeExpand += new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventHandler(tlvRessourcen_BeforeExpand);
		this.chPosition.Text = "Pos.";
		this.chRessourceP.Text = "Nummer (Typ)";
		this.chRessourceP.Width = 134;
		this.chNameP.Text = "Name / Bezeichnung";
		this.chNameP.Width = 162;
		this.chKostenTA.Text = "Kosten TS/min";
		this.chKostenTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chKostenTA.Width = 93;
		this.chKostenTS.Text = "Kosten TP/min";
		this.chKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chKostenTS.Width = 93;
		this.chKostenFix.Text = "Kosten fix";
		this.chKostenFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chKostenFix.Width = 93;
		this.chAttribut.Text = "Rüsten / Bearbeiten";
		this.chAttribut.Width = 90;
		this.gbRüsten.Controls.Add(this.lvRüsten);
		this.gbRüsten.Location = new System.Drawing.Point(0, 504);
		this.gbRüsten.Name = "gbRüsten";
		this.gbRüsten.Size = new System.Drawing.Size(296, 136);
		this.gbRüsten.TabIndex = 1003;
		this.gbRüsten.TabStop = false;
		this.gbRüsten.Text = "Ressourcen Rüsten";
		this.lvRüsten.AllowColumnReorder = true;
		this.lvRüsten.BackColor = System.Drawing.SystemColors.Window;
		this.lvRüsten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[2] { this.chRessourceR, this.chNameR });
		this.lvRüsten.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lvRüsten.FullRowSelect = true;
		this.lvRüsten.GridLines = true;
		this.lvRüsten.HideSelection = false;
		this.lvRüsten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.HinzufügenBearbeitenLöschen;
		this.lvRüsten.Location = new System.Drawing.Point(8, 16);
		this.lvRüsten.Name = "lvRüsten";
		this.lvRüsten.Protected = false;
		this.lvRüsten.Size = new System.Drawing.Size(280, 112);
		this.lvRüsten.SpalteAnpassen = true;
		this.lvRüsten.SpaltenGeschützt = new int[2];
		this.lvRüsten.TabIndex = 0;
		this.lvRüsten.UseCompatibleStateImageBehavior = false;
		this.lvRüsten.View = System.Windows.Forms.View.Details;
		this.lvRüsten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(lvRüsten_ItemLöschen);
		this.lvRüsten.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(lvRüsten_ItemBearbeiten);
		this.lvRüsten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(lvRüsten_ItemHinzufügen);
		this.chRessourceR.Text = "Nummer (Typ)";
		this.chRessourceR.Width = 102;
		this.chNameR.Text = "Name / Bezeichnung";
		this.chNameR.Width = 174;
		this.gbBearbeiten.Controls.Add(this.lvBearbeiten);
		this.gbBearbeiten.Location = new System.Drawing.Point(304, 504);
		this.gbBearbeiten.Name = "gbBearbeiten";
		this.gbBearbeiten.Size = new System.Drawing.Size(296, 136);
		this.gbBearbeiten.TabIndex = 1004;
		this.gbBearbeiten.TabStop = false;
		this.gbBearbeiten.Text = "Ressourcen Bearbeiten";
		this.lvBearbeiten.AllowColumnReorder = true;
		this.lvBearbeiten.BackColor = System.Drawing.SystemColors.Window;
		this.lvBearbeiten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[2] { this.chRessourceB, this.chNameB });
		this.lvBearbeiten.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lvBearbeiten.FullRowSelect = true;
		this.lvBearbeiten.GridLines = true;
		this.lvBearbeiten.HideSelection = false;
		this.lvBearbeiten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.HinzufügenBearbeitenLöschen;
		this.lvBearbeiten.Location = new System.Drawing.Point(8, 16);
		this.lvBearbeiten.Name = "lvBearbeiten";
		this.lvBearbeiten.Protected = false;
		this.lvBearbeiten.Size = new System.Drawing.Size(280, 112);
		this.lvBearbeiten.SpalteAnpassen = true;
		this.lvBearbeiten.SpaltenGeschützt = new int[2];
		this.lvBearbeiten.TabIndex = 0;
		this.lvBearbeiten.UseCompatibleStateImageBehavior = false;
		this.lvBearbeiten.View = System.Windows.Forms.View.Details;
		this.lvBearbeiten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(lvBearbeiten_ItemLöschen);
		this.lvBearbeiten.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(lvBearbeiten_ItemBearbeiten);
		this.lvBearbeiten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(lvBearbeiten_ItemHinzufügen);
		this.chRessourceB.Text = "Nummer (Typ)";
		this.chRessourceB.Width = 102;
		this.chNameB.Text = "Name / Bezeichnung";
		this.chNameB.Width = 174;
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(602, 680);
		base.Controls.Add(this.gbBearbeiten);
		base.Controls.Add(this.gbRüsten);
		base.Controls.Add(this.gbGeplanteRessourcen);
		base.Controls.Add(this.gbDurchlaufzeiten);
		base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		base.Name = "RessourcenTauschenDialog";
		this.Text = "Arbeitsgang bearbeiten";
		base.Controls.SetChildIndex(this.buttonPanel, 0);
		base.Controls.SetChildIndex(this.gbDurchlaufzeiten, 0);
		base.Controls.SetChildIndex(this.gbGeplanteRessourcen, 0);
		base.Controls.SetChildIndex(this.gbRüsten, 0);
		base.Controls.SetChildIndex(this.gbBearbeiten, 0);
		this.buttonPanel.ResumeLayout(false);
		this.gbDurchlaufzeiten.ResumeLayout(false);
		this.gbDurchlaufzeiten.PerformLayout();
		this.gbGeplanteRessourcen.ResumeLayout(false);
		this.gbRüsten.ResumeLayout(false);
		this.gbBearbeiten.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
