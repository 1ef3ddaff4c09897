/*
 * Shows the result of a single cost calculation as a tree of rows in the embedded tree list view.
 * Init runs the calculation for one quantity tier. If it succeeds, Init walks the operations, and
 * AppendAG adds one row per operation. Under each operation row it adds a fixed-cost row, setup
 * and processing rows for each resource, material rows, subassembly rows and an outside-service
 * row. AppendBG calls AppendAG again for the operations of each subassembly, so the tree nests to
 * any depth. Foreign currencies found in purchase prices are cached in währungen and exposed
 * through Fremdwährungen. The bold-operation toggle restyles existing rows through SetzeAgSchrift.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using ArtikelModul;
using WindowsControlLibrary.SpecialControls;
using WährungsModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	/// <summary>
	/// Ergebnisanzeige für Single-Kalkulationen
	/// </summary>
	public class KalkulationErgebnisControl : UserControl
	{
		/// <summary>
		/// Unit IDs passed to EinheitenTabelle.GetEinheitByID wherever a time is converted to
		/// seconds, minutes or hours for display or for CreateDescription.
		/// </summary>
		private const int EinheitSekunde = 11;
		private const int EinheitMinute = 12;
		private const int EinheitStunde = 13;

		/// <summary>
		/// Designer container; Dispose releases it together with the components it holds.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
		/// <summary>
		/// The tree list view that holds every result row; all Append methods add their rows to it
		/// or to one of its items.
		/// </summary>
		private KalkulationErgebnisTreeView tlvErgebnis;
		/// <summary>
		/// Column headers; the Append methods write into a row's sub-items through each header's
		/// Index, so the cells follow the column order set in InitializeComponent.
		/// </summary>
		private ColumnHeader chTree;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chTyp;
		private ColumnHeader chBeschreibung;
		private ColumnHeader chKostenGesamt;
		private ColumnHeader chNummer;
		private ColumnHeader chDurchlaufzeit;
		private ColumnHeader chKostenStück;
		private ColumnHeader chBearbZeit;
		private ColumnHeader chStückzeit;
		private ColumnHeader chKostenfaktor;
		private ColumnHeader chFixeKosten;
		/// <summary>
		/// Hidden by default; Init shows it instead of the tree when the calculation run reports
		/// failure.
		/// </summary>
		private Label label1;
		/// <summary>
		/// Cost factors of the last run, formatted with four decimals and a " %" suffix; Init sets
		/// them before any row is built, and the Append methods copy them into the cost-factor
		/// column.
		/// </summary>
		private string faktorFL;
		private string faktorMat;
		private string faktorPer;
		private string faktorRes;
		/// <summary>
		/// Currency of the current user's client, set in the constructor; the Append methods
		/// compare purchase-price currency IDs against its ID to decide whether a price is foreign.
		/// </summary>
		private Währung währMand;
		/// <summary>
		/// Menu item that toggles bold operation rows; its caption is switched by the
		/// ArbeitsgängeInFettdruck setter so it always offers the opposite of the current state.
		/// </summary>
		private MenuItem miAgFett;
		/// <summary>
		/// Static fonts shared by all instances; AppendAG and SetzeAgSchrift assign them to the
		/// sub-items of operation rows.
		/// </summary>
		private static Font fontBold = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
		private static Font fontRegular = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);

		/// <summary>
		/// Currency symbol appended to every amount; it keeps this default only if the constructor
		/// finds no current user.
		/// </summary>
		private string WKZ = "€";

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed, and only on an explicit Dispose call; the
			// static fonts are not released here.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		
		/// <summary>
		/// Builds the column layout. Durchlaufzeit and Stückkosten have swapped DisplayIndex
		/// values, so they appear in a different order on screen than their Index order. The
		/// comparer is set, but IsSortable is false and the item collections are made unsortable,
		/// so rows keep their insertion order.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.label1 = new System.Windows.Forms.Label();
			this.tlvErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisTreeView();
			this.chTree = new System.Windows.Forms.ColumnHeader();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
			this.chKostenGesamt = new System.Windows.Forms.ColumnHeader();
			this.chDurchlaufzeit = new System.Windows.Forms.ColumnHeader();
			this.chKostenStück = new System.Windows.Forms.ColumnHeader();
			this.chBearbZeit = new System.Windows.Forms.ColumnHeader();
			this.chStückzeit = new System.Windows.Forms.ColumnHeader();
			this.chKostenfaktor = new System.Windows.Forms.ColumnHeader();
			this.chFixeKosten = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(336, 39);
			this.label1.TabIndex = 1;
			this.label1.Text = "Die Kalkulationsdetails können nicht mehr angezeigt werden.\r\nSie beziehen sich a" +
				"uf eine ältere Version der Technologie.\r\nDokumentieren Sie Ihre Kalkulationen ü" +
				"ber die Funktion \"Archivieren\"";
			this.label1.Visible = false;
			// 
			// tlvErgebnis
			// 
			this.tlvErgebnis.AllowColumnReorder = true;
			this.tlvErgebnis.BackColor = System.Drawing.Color.Beige;
			this.tlvErgebnis.CollapseOnDblClick = true;
			this.tlvErgebnis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chTree,
			this.chNummer,
			this.chBezeichnung,
			this.chTyp,
			this.chBeschreibung,
			this.chKostenGesamt,
			this.chDurchlaufzeit,
			this.chKostenStück,
			this.chBearbZeit,
			this.chStückzeit,
			this.chKostenfaktor,
			this.chFixeKosten});
			treeListViewItemCollectionComparer1.Column = 0;
			treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.tlvErgebnis.Comparer = treeListViewItemCollectionComparer1;
			this.tlvErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlvErgebnis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tlvErgebnis.GridLines = true;
			this.tlvErgebnis.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.tlvErgebnis.HideSelection = false;
			this.tlvErgebnis.IsSortable = false;
			this.tlvErgebnis.Location = new System.Drawing.Point(0, 0);
			this.tlvErgebnis.Name = "tlvErgebnis";
			this.tlvErgebnis.Protected = true;
			this.tlvErgebnis.Size = new System.Drawing.Size(432, 384);
			this.tlvErgebnis.SucheErmöglichen = false;
			this.tlvErgebnis.TabIndex = 0;
			this.tlvErgebnis.UseCompatibleStateImageBehavior = false;
			// 
			// chTree
			// 
			this.chTree.Text = "Struktur";
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 98;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			// 
			// chBeschreibung
			// 
			this.chBeschreibung.Text = "Beschreibung";
			this.chBeschreibung.Width = 92;
			// 
			// chKostenGesamt
			// 
			this.chKostenGesamt.Text = "Gesamtkosten";
			this.chKostenGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenGesamt.Width = 87;
			// 
			// chDurchlaufzeit
			// 
			this.chDurchlaufzeit.DisplayIndex = 7;
			this.chDurchlaufzeit.Text = "Durchlaufzeit";
			this.chDurchlaufzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chKostenStück
			// 
			this.chKostenStück.DisplayIndex = 6;
			this.chKostenStück.Text = "Stückkosten";
			this.chKostenStück.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBearbZeit
			// 
			this.chBearbZeit.Text = "Bearbeitungszeit";
			this.chBearbZeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chStückzeit
			// 
			this.chStückzeit.Text = "Stückzeit";
			this.chStückzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chKostenfaktor
			// 
			this.chKostenfaktor.Text = "Kostenfaktor";
			this.chKostenfaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chFixeKosten
			// 
			this.chFixeKosten.Text = "fixe Kosten";
			this.chFixeKosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// KalkulationErgebnisControl
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tlvErgebnis);
			this.Name = "KalkulationErgebnisControl";
			this.Size = new System.Drawing.Size(432, 384);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Zugriff auf das <see cref="TreeListView"/> im Control
		/// </summary>
		public KalkulationErgebnisTreeView TreeListView
		{
			// Exposes the inner view so that callers can read or export the rows built by Init.
			get { return tlvErgebnis; }
		}

		/// <summary>
		/// Die Fremdwährungen, mit denen EKP im letzten Kalkulationslauf ermittelt wurden
		/// </summary>
		public IList<Währung> Fremdwährungen
		{
			// Values of a SortedList keyed by currency ID, so the currencies come in ascending ID
			// order; each carries in its Tag the exchange rate seen first during the last Init.
			get { return this.währungen.Values; }
		}

		/// <summary>
		/// Hidden from designer serialization so the default true is not written into the form
		/// code, and the setter is never run during design-time load.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ArbeitsgängeInFettdruck
		{
			get { return arbeitsgängeInFettdruck; }
			set
			{
				// Skips all restyling when the value does not change, so setting the same value
				// twice costs nothing.
				if (value != arbeitsgängeInFettdruck)
				{
					arbeitsgängeInFettdruck = value;
					// All operation rows are restyled, including those nested under subassemblies.
					foreach (TreeListViewItem tlviKontakt in tlvErgebnis.Items)
					{
						// Walks each top-level row recursively; SetzeAgSchrift changes only rows
						// whose sub-items carry their own style, which are the operation rows.
						SetzeAgSchrift(tlviKontakt);
					}
					// The caption describes the action that the next click will perform, not the
					// current state.
					if (arbeitsgängeInFettdruck)
						this.miAgFett.Text = Sprachtools.Translate("Arbeitsgänge nicht hervorheben");
					else
						this.miAgFett.Text = Sprachtools.Translate("Arbeitsgänge hervorheben");
				}
			}
		}
		#endregion

		/// <summary>
		/// hält die Fremdwährungen vorrätig, in denen Einkaufspreise der angezeigten Kalkulation vorliegen
		/// </summary>
		private SortedList<int, Währung> währungen = new SortedList<int,Währung>();


		/// <summary>
		/// gibt an, ob Arbeitsgänge fett dargestellt werden
		/// </summary>
		private bool arbeitsgängeInFettdruck = true;

		#region constructor
		/// <summary>
		/// Erzeugt das Control und ergänzt das Kontextmenü
		/// </summary>
		public KalkulationErgebnisControl()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			// Without a logged-in user the constructor stops here, so WKZ stays at its default and
			// the separator, bold toggle and expand/collapse items are never added to the context
			// menu.
			if (Benutzerverwaltung.User.Current == null)
				return;
			// Read once at construction; later changes to the client currency are not picked up by
			// an existing control.
			währMand = Benutzerverwaltung.User.Current.Mandant.Währung;
			WKZ = währMand.WKZ;
			this.tlvErgebnis.ContextMenu.MenuItems.Add("-");
			// The initial caption "nicht hervorheben" matches the default arbeitsgängeInFettdruck
			// = true.
			this.tlvErgebnis.ContextMenu.MenuItems.Add((miAgFett = new MenuItem(Sprachtools.Translate("Arbeitsgänge nicht hervorheben"), new EventHandler(miAgFett_Click))));
			this.tlvErgebnis.ContextMenu.MenuItems.Add("-");
			// The expand and collapse handlers act on the top-level items; nested items follow
			// through whatever Expand and Collapse do on a tree item.
			this.tlvErgebnis.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("alle aufklappen"), new EventHandler(miAufklappen_Click)));
			this.tlvErgebnis.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("alle zuklappen"), new EventHandler(miZuklappen_Click)));

		}
		#endregion

		#region Events
		private void miAgFett_Click(object sender, EventArgs e)
		{
			// Goes through the property rather than the field, so the rows are restyled and the
			// caption is updated.
			this.ArbeitsgängeInFettdruck = !this.arbeitsgängeInFettdruck;
		}


		

		/// <summary>
		/// klappt alle Knoten zu
		/// </summary>
		/// <param name="sender">ignored</param>
		/// <param name="e">ignored</param>
		private void miZuklappen_Click(object sender, EventArgs e)
		{
			// Only the top-level items are visited here.
			foreach (TreeListViewItem tlvi in this.tlvErgebnis.Items)
			{
				tlvi.Collapse();
			}
		}

		/// <summary>
		/// klappt alle Knoten auf
		/// </summary>
		/// <param name="sender">Ignoriert</param>
		/// <param name="e">Ignoriert</param>
		private void miAufklappen_Click(object sender, EventArgs e)
		{
			// Only the top-level items are visited, just as in miZuklappen_Click.
			foreach (TreeListViewItem tlvi in this.tlvErgebnis.Items)
			{
				tlvi.Expand();
			}
		}
		#endregion

		#region KalkulationsAnzeige
		/// <summary>
		/// Füllen des Ergebnisfensters mit den Resultaten der Kalkulation
		/// </summary>
		/// <param name="kms">Mengenstaffel</param>
		/// <param name="kalkulation">die Kalkulation</param>
		public void Init(Kalkulation.KalkMengenStaffel kms, Kalkulation.Kalkulation kalkulation)
		{
			// Currencies from a previous Init are dropped first, so Fremdwährungen only ever lists
			// those of the calculation shown now.
			this.währungen.Clear();

			// Saves the static currency-cache flag; the finally block puts this value back, so the
			// flag is the same afterwards even if the calculation or the tree building throws.
			bool holdCacheZ = WährungsModul.Währung.CacheDataFromDB_Währung;
			try
			{
				// The old rows are removed before the run, so a failed run leaves an empty, hidden
				// tree rather than stale results.
				tlvErgebnis.Empty();

				// Clears the supplier cache so that the run reads supplier data afresh.
				KalkulationLieferantenCache.ClearCache();

				// Kalkulation durchführen
				if (!Kalkulator.KalkulierenOptional(kms, kalkulation, false, null, null, true))
				{
					// A false return from KalkulierenOptional means the details cannot be shown;
					// the tree is swapped for the explanatory label and no rows are built.
					tlvErgebnis.Visible = false;
					label1.Visible = true;
					return;
				}

				// die substituierten Faktoren bestimmen
				faktorFL = decimal.Round(kalkulation.FaktorFremdleistung, 4).ToString("n4") + " %";
				// Rounded to four places before formatting with n4; for example 12.34567 becomes
				// "12.3457 %" (with the culture's decimal separator).
				faktorMat = decimal.Round(kalkulation.FaktorMaterial, 4).ToString("n4") + " %";
				faktorPer = decimal.Round(kalkulation.FaktorPersonal, 4).ToString("n4") + " %";
				faktorRes = decimal.Round(kalkulation.FaktorRessourcen, 4).ToString("n4") + " %";

				// Restores the visible state in case an earlier Init on this control had failed
				// and shown the label.
				tlvErgebnis.Visible = true;
				label1.Visible = false;

				// Turned off before adding, so the top-level operations keep the order of
				// KalkulationsGrundlagen.
				tlvErgebnis.Items.Sortable = false;
				// Top-level operations get no parent row, and they get the calculation's lot size
				// and the tier's starting quantity as the parent quantity that per-piece values
				// are divided by.
				foreach (Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
				{
					// Operations with the calculation block set are left out together with their
					// whole subtree.
					if (!kalkAGGrundl.Kalkulationssperre)
						this.AppendAG(kalkAGGrundl, null, kalkulation.Losgröße, kms.MengeAb, kalkulation);
				}

				// Runs after all rows exist, so the whole tree opens fully expanded.
				tlvErgebnis.ExpandAll();
			}
			finally
			{
				// alten Status wiederherstellen
				WährungsModul.Währung.CacheDataFromDB_Währung = holdCacheZ;
			}
		}

		/// <summary>
		/// leert den gesammten Baum
		/// </summary>
		public void Clear()
		{
			// Only empties the tree; the cached currencies and the cost-factor strings stay until
			// the next Init.
			this.tlvErgebnis.Empty();
		}


		/// <summary>
		/// hängt AG-Knoten an den Baum
		/// </summary>
		/// <param name="kalkAGGrundl">Arbeitsgang-relevante Stammdaten</param>
		/// <param name="tlviParent">TreeListViewItem des Parents, oder <c>null</c> (für Top-Level-Arbeitsgänge)</param>
		/// <param name="losgroesse">Losgröße für dieses AG</param>
		/// <param name="oberMenge">Menge aus der Vaterposition</param>
		/// <param name="kalkulation">die Kalkulation</param>
		private void AppendAG(Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl, TreeListViewItem tlviParent,
			WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation.Kalkulation kalkulation)
		{
			// ********* AG einfügen *********
			TreeListViewItem tlvItemAG = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
			// Gives sub-items their own style; SetzeAgSchrift uses this flag to recognise
			// operation rows, and the rows built by the other Append methods keep the default.
			tlvItemAG.UseItemStyleForSubItems = false;
			tlvItemAG.Items.Sortable = false;

			tlvItemAG.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Arbeitsgang");
			tlvItemAG.SubItems[chNummer.Index].Text = kalkAGGrundl.Nummer;
			tlvItemAG.SubItems[chBezeichnung.Index].Text = kalkAGGrundl.Bezeichnung;
			// Per-piece cost is the operation's total cost divided by the parent quantity, with
			// zero treated as 1; for example, 250.00 over a quantity of 100 shows 2.50, and over a
			// quantity of 0 it shows 250.00.
			decimal stkKosten = kalkAGGrundl.Kosten / ((oberMenge.Wert == 0M) ? 1M : oberMenge.Wert);
			tlvItemAG.SubItems[chKostenStück.Index].Text =
				stkKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			// TA becomes the throughput time and wzDuDByAG the processing time of the operation,
			// both built from the operation's base data below.
			WertEinheit TA;
			WertEinheit wzDuDByAG;
			// Operations without an outside service take their time from run count times piece
			// time, plus setup, waiting and transport time.
			if (kalkAGGrundl.KalkFremdleistung == null)
			{
				// Machine piece time wins when it is nonzero; labour piece time is used only when
				// there is no machine time.
				if (kalkAGGrundl.TSMaschine.Wert != 0)
				{
					// For example, 10 runs times 30 s plus 600 s setup, with no waiting or
					// transport, gives a throughput time of 900 s and a processing time of 300 s.
					TA = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSMaschine + kalkAGGrundl.TA + kalkAGGrundl.Wartezeit + kalkAGGrundl.Transportzeit;
					wzDuDByAG = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSMaschine;
				}
				else
				{
					TA = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSLohn + kalkAGGrundl.TA + kalkAGGrundl.Wartezeit + kalkAGGrundl.Transportzeit;
					wzDuDByAG = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSLohn;
				}
			}
			else
			{
				// An outside service has no processing time of its own; its throughput time is the
				// supplier's delivery time, or zero seconds if none is set.
				wzDuDByAG = new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(EinheitSekunde));

				if (kalkAGGrundl.KalkFremdleistung.Lieferzeit != null)
				{
					TA = kalkAGGrundl.KalkFremdleistung.Lieferzeit;
				}
				else TA = new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(EinheitSekunde));
			}
			// A copy, so the conversion and division below leave TA untouched for the throughput
			// column.
			WertEinheit streckenzeit = new WertEinheit(TA);
			streckenzeit.ConvertTo(EinheitenTabelle.GetEinheitByID(EinheitSekunde));
			// Per-piece throughput time in seconds is the total divided by the parent quantity,
			// with zero treated as 1; the 900 s above over a quantity of 10 gives 90 s.
			streckenzeit.Wert /= ((oberMenge.Wert == 0M) ? 1M : oberMenge.Wert);

			// Times are shown only when they are positive; a zero time leaves the cell empty
			// rather than showing "0". The largest unit used for display comes from the PPS setup.
			tlvItemAG.SubItems[chDurchlaufzeit.Index].Text = (TA.Wert > 0) ? WertEinheit.Time2String(TA.Convert(EinheitenTabelle.GetEinheitByID(EinheitSekunde)), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "";
			tlvItemAG.SubItems[chBearbZeit.Index].Text = (wzDuDByAG.Wert > 0) ? WertEinheit.Time2String(wzDuDByAG.Convert(EinheitenTabelle.GetEinheitByID(EinheitSekunde)), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "";
			tlvItemAG.SubItems[chStückzeit.Index].Text = (streckenzeit.Wert > 0) ? WertEinheit.Time2String(streckenzeit, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "";

			// Starts with the operation's ToString text, then its reject rate in percent and its
			// fixed reject quantity.
			tlvItemAG.SubItems[chBeschreibung.Index].Text = kalkAGGrundl +
				" (" + Sprachtools.Translate("Ausschuss") + " " + kalkAGGrundl.AusschussQuote +
				" % + " + kalkAGGrundl.Ausschuss + " fix)";
			tlvItemAG.SubItems[chKostenGesamt.Index].Text = kalkAGGrundl.Kosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			// The fixed cost per run times the number of runs; AppendFixeKosten shows the same
			// product as the total of its child row.
			decimal fixeKosten = kalkAGGrundl.FixeKosten * kalkAGGrundl.MengeAGSoll;
			tlvItemAG.SubItems[chFixeKosten.Index].Text = fixeKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			// The row is attached before its children are built, so the child rows below end up
			// under an item that is already in the tree.
			if (tlviParent != null) tlviParent.Items.Add(tlvItemAG);
			else tlvErgebnis.Items.Add(tlvItemAG);

			// fixe Kosten anhängen ?
			AppendFixeKosten(kalkAGGrundl, tlvItemAG);

			// Ressourcen durchlaufen
			if (kalkAGGrundl.KalkRessourcen.Count != 0)
				foreach (Kalkulation2.Datenklassen.KalkResGrundlagen kalkResGrundl in kalkAGGrundl.KalkRessourcen)
				{
					// A resource can be both setup and processing resource; it then gets two rows,
					// the setup row first.
					if (kalkResGrundl.IsRüster)
						this.AppendResRüsten(kalkAGGrundl, kalkResGrundl, tlvItemAG, kalkulation);
					if (kalkResGrundl.IsBearbeiter)
						this.AppendResBearbeiten(kalkAGGrundl, kalkResGrundl, tlvItemAG, kalkulation);
				}

			// Materialien durchlaufen
			if (kalkAGGrundl.KalkMaterialien.Count != 0)
				foreach (Kalkulation2.Datenklassen.KalkMatGrundlagen kalkMatGrundl in kalkAGGrundl.KalkMaterialien)
				{
					// Materials are appended after all resource rows.
					this.AppendMat(kalkAGGrundl, kalkMatGrundl, tlvItemAG, losgroesse, oberMenge, kalkulation);
				}

			// untergeordnete Baugruppen durchlaufen
			if (kalkAGGrundl.KalkBaugruppen.Count != 0)
				foreach (Kalkulation2.Datenklassen.KalkBgGrundlagen kalkBGGrundl in kalkAGGrundl.KalkBaugruppen)
				{
					// Subassemblies come next; AppendBG recurses into their operations, so the
					// call depth grows with the nesting depth of the structure.
					this.AppendBG(kalkAGGrundl, kalkBGGrundl, tlvItemAG, losgroesse, oberMenge, kalkulation);
				}

			//	wenn FL anhängen
			if (kalkAGGrundl.KalkFremdleistung != null)
				//Beistellungen dazu , wenn WertBeistellungen >0, da sonst der Schleifenaufruf zu häufig kommt
				this.AppendFL(kalkAGGrundl, tlvItemAG, kalkulation, kalkAGGrundl.KalkFremdleistung.WertBeistellungen>0m?kalkAGGrundl.KalkFremdleistung.Beistellungen:null);

			// Bold is applied last and only to this row's own sub-items; child rows keep their
			// default font.
			if (this.ArbeitsgängeInFettdruck)
			{
				foreach (ListViewItem.ListViewSubItem lsvi in tlvItemAG.SubItems)
					lsvi.Font = fontBold;
			}
		}

		/// <summary>
		/// fügt dem Baum die fixen AG-Kosten hinzu
		/// </summary>
		/// <param name="kalkAGGrundl">Arbeitsgang-Grunlagen</param>
		/// <param name="tlviParent">Knoten dem der fixe Kostenknoten untergejubelt werden soll</param>
		private void AppendFixeKosten(Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl, TreeListViewItem tlviParent)
		{
			// ********* fixe Kosten einfügen *********
			TreeListViewItem tlvItemAG = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
			// The fixed-cost row is added for every operation, including those with zero fixed
			// cost.
			tlvItemAG.Items.Sortable = false;

			// The type cell gets the translation of an empty text, while the name cell labels the
			// row as fixed operation costs.
			tlvItemAG.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("");
			tlvItemAG.SubItems[chBezeichnung.Index].Text = Sprachtools.Translate("fixe AG - Kosten");
			// Reads as runs times cost per run, with quantities using the decimal places set for
			// quantities and prices those set for prices, for example "5 runs * 12.00 € / run".
			tlvItemAG.SubItems[chBeschreibung.Index].Text =
				Sprachtools.Translate("Kosten") + ": " + kalkAGGrundl.MengeAGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " +
				Sprachtools.Translate("Durchläufe") + " * " + kalkAGGrundl.FixeKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ + " / " + Sprachtools.Translate("Durchlauf");
			// The total here uses the decimal places set for prices, like the fixed-cost
			// column of the operation row.
			tlvItemAG.SubItems[chKostenGesamt.Index].Text = (kalkAGGrundl.FixeKosten * kalkAGGrundl.MengeAGSoll).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			// No parent check is made here; the only caller always passes the operation row it has
			// just created.
			tlviParent.Items.Add(tlvItemAG);
		}

		/// <summary>
		/// hängt den Rüstanteil einer Ressource an den Baum
		/// </summary>
		/// <param name="kalkAGGrundl">Arbeitsgang-Grundlagen</param>
		/// <param name="kalkResGrundl">Ressourcen-Grundlagen</param>
		/// <param name="tlviParent">Arbeitsgangknoten</param>
		/// <param name="kalkulation">die Kalkulation</param>
		private void AppendResRüsten(Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl,
			Kalkulation2.Datenklassen.KalkResGrundlagen kalkResGrundl, TreeListViewItem tlviParent, Kalkulation.Kalkulation kalkulation)
		{
			// ********* Ressourcen (Rüsten) einfügen *********
			TreeListViewItem tlvItemAG = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
			// Setup row of a resource; its total comes from KostenRüsten.
			tlvItemAG.Items.Sortable = false;

			tlvItemAG.SubItems[this.chTyp.Index].Text = kalkResGrundl.RessourcenTyp.ToString();
			tlvItemAG.SubItems[chNummer.Index].Text = kalkResGrundl.Nummer;
			tlvItemAG.SubItems[chBezeichnung.Index].Text = kalkResGrundl.Bezeichnung;
			// Personnel, workplace and personnel-deployment resources show the personnel factor;
			// every other resource type shows the resource factor.
			if (kalkResGrundl.RessourcenTyp == StrukturTyp.Personal ||
				kalkResGrundl.RessourcenTyp == StrukturTyp.Arbeitsplatz ||
				kalkResGrundl.RessourcenTyp == StrukturTyp.PersonalEinsatz)
				tlvItemAG.SubItems[chKostenfaktor.Index].Text = faktorPer;
			else
				tlvItemAG.SubItems[chKostenfaktor.Index].Text = faktorRes;

			// With no calculation, both cost kinds count as calculated; otherwise the
			// calculation's labour and machine switches decide whether CreateDescription shows
			// real rates or zeros.
			bool bLöhneKalk = kalkulation == null || (kalkulation != null && kalkulation.LohnKosten);
			bool bMaschKalk = kalkulation == null || (kalkulation != null && kalkulation.MaschinenKosten);
			// Human resources are priced under the labour switch and all others under the machine
			// switch; in both cases the operation's setup time TA is described.
			if (PPS.Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
			{
				// Setup text with a run count of 0 and fixed cost of 0; CreateDescription leaves
				// both out of setup texts.
				tlvItemAG.SubItems[this.chBeschreibung.Index].Text =
					CreateDescription(kalkAGGrundl.TA, true, 0, kalkResGrundl.KostenTA, 0.0M, bLöhneKalk, WKZ);
			}
			else if (!PPS.Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
			{
				tlvItemAG.SubItems[this.chBeschreibung.Index].Text =
					CreateDescription(kalkAGGrundl.TA, true, 0, kalkResGrundl.KostenTA, 0.0M, bMaschKalk, WKZ);
			}
			else
				throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
			
			// The shown total is the figure stored for the setup share, not something recomputed
			// from the text.
			tlvItemAG.SubItems[chKostenGesamt.Index].Text = kalkResGrundl.KostenRüsten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			tlviParent.Items.Add(tlvItemAG);
		}

		/// <summary>
		/// hängt den Bearbeitungsanteil einer Ressource an den Baum
		/// </summary>
		/// <param name="kalkAGGrundl">Arbeitsgang-Grundlagen</param>
		/// <param name="kalkResGrundl">Ressourcen-Grundlagen</param>
		/// <param name="tlviParent">Arbeitsgangknoten</param>
		/// <param name="kalkulation">die Kalkulation</param>
		private void AppendResBearbeiten(Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl,
			Kalkulation2.Datenklassen.KalkResGrundlagen kalkResGrundl, TreeListViewItem tlviParent, Kalkulation.Kalkulation kalkulation)
		{
			// ********* Ressourcen (Bearbeiten) einfügen *********
			TreeListViewItem tlvItemAG = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
			// Processing row of a resource; unlike the setup row it also fills the fixed-cost
			// column.
			tlvItemAG.Items.Sortable = false;

			tlvItemAG.SubItems[this.chTyp.Index].Text = kalkResGrundl.RessourcenTyp.ToString();
			tlvItemAG.SubItems[chNummer.Index].Text = kalkResGrundl.Nummer;
			tlvItemAG.SubItems[chBezeichnung.Index].Text = kalkResGrundl.Bezeichnung;
			if (kalkResGrundl.RessourcenTyp == StrukturTyp.Personal ||
				kalkResGrundl.RessourcenTyp == StrukturTyp.Arbeitsplatz ||
				kalkResGrundl.RessourcenTyp == StrukturTyp.PersonalEinsatz)
				tlvItemAG.SubItems[chKostenfaktor.Index].Text = faktorPer;
			else
				tlvItemAG.SubItems[chKostenfaktor.Index].Text = faktorRes;

			bool bLöhneKalk = kalkulation == null || (kalkulation != null && kalkulation.LohnKosten);
			bool bMaschKalk = kalkulation == null || (kalkulation != null && kalkulation.MaschinenKosten);
			// The piece time described depends on the resource: labour piece time for human
			// resources and machine piece time for the others.
			if (PPS.Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
			{
				// Passes the run count and the resource's fixed costs, so the text reads as piece
				// time times rate times runs plus fixed amount.
				tlvItemAG.SubItems[this.chBeschreibung.Index].Text =
					CreateDescription(kalkAGGrundl.TSLohn, false, kalkAGGrundl.MengeAGSoll,
					kalkResGrundl.KostenTS, kalkResGrundl.KostenFix, bLöhneKalk, WKZ);
			}
			else if (!PPS.Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
			{
				tlvItemAG.SubItems[this.chBeschreibung.Index].Text =
					CreateDescription(kalkAGGrundl.TSMaschine, false, kalkAGGrundl.MengeAGSoll,
						kalkResGrundl.KostenTS, kalkResGrundl.KostenFix, bMaschKalk, WKZ);
			}
			else
				throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
			// The total comes from KostenBearbeiten, and the fixed part is also shown in its own
			// column.
			tlvItemAG.SubItems[chKostenGesamt.Index].Text = kalkResGrundl.KostenBearbeiten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			tlvItemAG.SubItems[chFixeKosten.Index].Text = kalkResGrundl.KostenFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			tlviParent.Items.Add(tlvItemAG);
		}

		/// <summary>
		/// hängt ein Material an den Baum
		/// </summary>
		/// <param name="kalkAGGrundl">Arbeitsgang-Grundlagen</param>
		/// <param name="kalkMatGrundl">Material-Grundlagen</param>
		/// <param name="tlviParent">Arbeitsgangknoten</param>
		/// <param name="losgroesse">Losgröße</param>
		/// <param name="oberMenge">Menge aus der Vaterposition</param>
		/// <param name="kalkulation">die Kalkulation</param>
		private void AppendMat(Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl,
			Kalkulation2.Datenklassen.KalkMatGrundlagen kalkMatGrundl, TreeListViewItem tlviParent,
			WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation.Kalkulation kalkulation)
		{
			// ********* Material einfügen *********
			TreeListViewItem tlvItemAG = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
			// Material row under an operation; its total is the stored material cost, and the
			// description explains how the amount and price were found.
			tlvItemAG.Items.Sortable = false;

			tlvItemAG.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Material");
			tlvItemAG.SubItems[chNummer.Index].Text = kalkMatGrundl.Nummer;
			tlvItemAG.SubItems[chBezeichnung.Index].Text = kalkMatGrundl.Bezeichnung;
			// Every material row shows the material cost factor.
			tlvItemAG.SubItems[chKostenfaktor.Index].Text = faktorMat;

			// The unit of the quantity defaults to zero in the current unit of the variable
			// quantity; for an article variant with a known PPS unit, the material factor in that
			// unit is used instead.
			WertEinheit einheit = new WertEinheit(0M, kalkMatGrundl.MengeVar.AktEinheit);
			if (kalkMatGrundl.VariantenID > 1)
			{
				int iEinheitID = KalkulationMatrix.GetPPSEinheitID(kalkMatGrundl.VariantenID);
				// -1 from GetPPSEinheitID means no PPS unit is known, so the default from above
				// stays.
				if (iEinheitID != -1)
					einheit = new WertEinheit(kalkMatGrundl.MaterialFaktor, EinheitenTabelle.GetEinheitByID(iEinheitID));
			}
			// The base quantity depends on the material's reference: output quantity (or the
			// parent quantity when the output quantity is 0) or the operation's planned run count;
			// BerechneMaterialMenge combines it with the variable and fixed quantities.
			WertEinheit weMatBzgAG = kalkMatGrundl.MaterialBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße ?
				KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge == 0 ? oberMenge.Wert : kalkAGGrundl.Ausbringmenge,
				kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, (WertEinheit)einheit) :
				KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll,
				kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, (WertEinheit)einheit);
			// Variants with ID above 1 are stock articles: the quantity is converted into the
			// catalog article's purchase unit and priced per that unit; all other materials are
			// described as direct articles.
			if (kalkMatGrundl.VariantenID > 1)
			{
				WaWi.Artikel.Artikelstamm.Artikel tmpA = WaWi.Artikel.Artikelstamm.Artikel.Load(kalkMatGrundl.VariantenID);
				decimal dKatartMenge = Kalkulator.PPS2EKEinheitKatalogartikel(tmpA, weMatBzgAG, kalkMatGrundl.LieferantID,
					kalkMatGrundl.KatalogartikelID, true);
				string strEK_Einheit = Kalkulator.GetEinheitKatalogartikel(tmpA, kalkMatGrundl.LieferantID,
					kalkMatGrundl.KatalogartikelID, true);

				Währung fremdWKZ;
				// No purchase price, currency ID 0 or the client currency all count as a price in
				// the client currency, so it is printed with WKZ.
				if (kalkMatGrundl.EKP == null ||
					kalkMatGrundl.EKP.FremdwährungID == 0 ||
					kalkMatGrundl.EKP.FremdwährungID == this.währMand.ID)
					tlvItemAG.SubItems[this.chBeschreibung.Index].Text =
						Sprachtools.Translate("Lieferant") + ": " + kalkMatGrundl.Lieferant + " - " +
						weMatBzgAG.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " (" +
						dKatartMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + strEK_Einheit +
						" * " + kalkMatGrundl.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ + "/" + strEK_Einheit + ")";
				else
				{
					// A foreign currency is loaded only the first time it is met; its exchange
					// rate goes into Tag, and later rows in the same currency reuse that entry and
					// that rate.
					if (!this.währungen.TryGetValue(kalkMatGrundl.EKP.FremdwährungID, out fremdWKZ))
					{	// erleichtert es für den Aufrufer anderer Überläden dieser Funktion 
						// Zugriff auf die Währungen zu erhalten, in denen z.B. die Berechnung vollzogen wurde
						fremdWKZ = Währung.GetByID(kalkMatGrundl.EKP.FremdwährungID);
						fremdWKZ.Tag = kalkMatGrundl.EKP.Fremdwährungskurs;
						this.währungen.Add(kalkMatGrundl.EKP.FremdwährungID, fremdWKZ);
					}
					// Shows the unit price in the foreign currency with that currency's symbol,
					// while the total column stays in the client currency.
					tlvItemAG.SubItems[this.chBeschreibung.Index].Text =
						Sprachtools.Translate("Lieferant") + ": " + kalkMatGrundl.Lieferant + " - " +
						weMatBzgAG.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " (" +
						dKatartMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + strEK_Einheit +
						" * " + kalkMatGrundl.EKP.EKinFremdwährung.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) +
						" " + fremdWKZ.WKZ + "/" + strEK_Einheit + ")";
				}
			}
			else
			{
				// Direct articles show only quantity times purchase price, with no supplier and no
				// unit conversion.
				tlvItemAG.SubItems[chBeschreibung.Index].Text = Sprachtools.Translate("Direktartikel") + ": " +
					weMatBzgAG.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " + kalkMatGrundl.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			}

			// The total is always shown in the client currency, whatever the price currency is.
			tlvItemAG.SubItems[chKostenGesamt.Index].Text = kalkMatGrundl.Kosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			tlviParent.Items.Add(tlvItemAG);
		}

		/// <summary>
		/// fügt die BG dem Baum anhängen
		/// </summary>
		/// <param name="kalkAGGrundl">Arbeitsgang-Grunlagen</param>
		/// <param name="kalkBGGrundl">Baugruppen-Grundlagen</param>
		/// <param name="tlviParent">Arbeitsgangknoten unter den etwas gehängt werden muss</param>
		/// <param name="losgroesse">Losgröße für diese BG</param>
		/// <param name="oberMenge">Menge aus der Vaterposition</param>
		/// <param name="kalkulation">die Kalkulation</param>
		private void AppendBG(Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl,
			Kalkulation2.Datenklassen.KalkBgGrundlagen kalkBGGrundl, TreeListViewItem tlviParent,
			WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation.Kalkulation kalkulation)
		{
			// ********* BG einfügen *********
			TreeListViewItem tlvItemAG = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
			// Subassembly row; the operations of the subassembly hang below it, each built again
			// by AppendAG.
			tlvItemAG.Items.Sortable = false;

			tlvItemAG.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Baugruppe");
			tlvItemAG.SubItems[chNummer.Index].Text = kalkBGGrundl.Nummer;
			tlvItemAG.SubItems[chBezeichnung.Index].Text = kalkBGGrundl.Bezeichnung;
			// Only subassemblies taken from stock show the material cost factor; others leave the
			// cell empty.
			if (kalkBGGrundl.Baugruppenbezugsart == Datenklassen.BaugruppenBezugsArt.Lagerentnahme)
				tlvItemAG.SubItems[chKostenfaktor.Index].Text = faktorMat;
			// Same choice of base quantity as for materials, but with no unit passed to
			// BerechneMaterialMenge; the result is also the parent quantity for the subassembly's
			// own operations.
			WertEinheit weBgBzgAG = kalkBGGrundl.BaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße ?
				KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge == 0 ? oberMenge.Wert : kalkAGGrundl.Ausbringmenge,
				kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, null) :
				KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, null);
			// The supplier or production detail is only written for variants with ID above 1; for
			// other subassemblies the description stays empty.
			if (kalkBGGrundl.VariantenID > 1)
			{
				WaWi.Artikel.Artikelstamm.Artikel tmpA = WaWi.Artikel.Artikelstamm.Artikel.Load(kalkBGGrundl.VariantenID);
				decimal dKatartMenge = Kalkulator.PPS2EKEinheitKatalogartikel(tmpA, weBgBzgAG,
					kalkBGGrundl.LieferantID, kalkBGGrundl.KatalogartikelID, true);
				string strEK_Einheit = Kalkulator.GetEinheitKatalogartikel(tmpA, kalkBGGrundl.LieferantID,
					kalkBGGrundl.KatalogartikelID, true);

				Währung fremdWKZ;
				// The first else belongs to the inner currency test and the second to the
				// stock-withdrawal test: stock withdrawal gets a supplier text in the client or
				// foreign currency, own production gets only its quantity, and any other kind
				// leaves the description empty.
				if (kalkBGGrundl.Baugruppenbezugsart == Datenklassen.BaugruppenBezugsArt.Lagerentnahme)
				if (kalkBGGrundl.EKP == null || kalkBGGrundl.EKP.FremdwährungID == 0 || kalkBGGrundl.EKP.FremdwährungID == this.währMand.ID)
						tlvItemAG.SubItems[chBeschreibung.Index].Text =
							Sprachtools.Translate("Lieferant") + ": " + kalkBGGrundl.Lieferant + " - " +
							weBgBzgAG.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " (" +
							dKatartMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + strEK_Einheit +
							" * " + kalkBGGrundl.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ + "/" + strEK_Einheit + ")";
					else
					{
						// Shares the currency cache with AppendMat and AppendFL, so a currency met
						// first in a material row is reused here with the rate stored then.
						if (!this.währungen.TryGetValue(kalkBGGrundl.EKP.FremdwährungID, out fremdWKZ))
						{	// erleichtert es für den Aufrufer anderer Überläden dieser Funktion 
							// Zugriff auf die Währungen zu erhalten, in denen z.B. die Berechnung vollzogen wurde
							fremdWKZ = Währung.GetByID(kalkBGGrundl.EKP.FremdwährungID);
							fremdWKZ.Tag = kalkBGGrundl.EKP.Fremdwährungskurs;
							this.währungen.Add(kalkBGGrundl.EKP.FremdwährungID, fremdWKZ);
						}
						tlvItemAG.SubItems[chBeschreibung.Index].Text =
							Sprachtools.Translate("Lieferant") + ": " + kalkBGGrundl.Lieferant + " - " +
							weBgBzgAG.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " (" +
							dKatartMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + strEK_Einheit +
							" * " + kalkBGGrundl.EKP.EKinFremdwährung.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) +
							" " + fremdWKZ.WKZ + "/" + strEK_Einheit + ")";

					}
				else if (kalkBGGrundl.Baugruppenbezugsart == Datenklassen.BaugruppenBezugsArt.Eigenfertigung)
					tlvItemAG.SubItems[chBeschreibung.Index].Text = Sprachtools.Translate("Eigenfertigung") + ": " +
							weBgBzgAG.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			}

			// The total is set for every subassembly, including those whose description stays
			// empty.
			tlvItemAG.SubItems[chKostenGesamt.Index].Text = kalkBGGrundl.Kosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			tlviParent.Items.Add(tlvItemAG);
			// A non-empty drawing number gets its own child row, added before the subassembly's
			// operations so that it comes first under the subassembly.
			if (kalkBGGrundl.Zeichnungsnummer != "")
			{
				TreeListViewItem cTreeListViewItem = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
				cTreeListViewItem.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Zeichn.-Nr.") + ": " + kalkBGGrundl.Zeichnungsnummer;
				tlvItemAG.Items.Add(cTreeListViewItem);
			}
			// Einfügen der AGs der betreffenden Baugruppe
			foreach (Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundlBG in kalkBGGrundl.KalkArbeitsgänge)
			{
				// Blocked operations inside the subassembly are skipped, just as at the top level;
				// the subassembly's lot size and its computed quantity are handed down.
				if (!kalkAGGrundlBG.Kalkulationssperre)
					this.AppendAG(kalkAGGrundlBG, tlvItemAG, kalkBGGrundl.Losgroesse, weBgBzgAG, kalkulation);
			}
		}

		/// <summary>
		/// hängt die Fremdleistung und ggf. ihre Beistellungen an den Baum
		/// </summary>
		/// <param name="kalkAGGrundl">Arbeitsgang-Grunlagen</param>
		/// <param name="tlviParent">Arbeitsgangknoten unter den etwas gehängt werden muss</param>
		/// <param name="kalkulation">die Kalkulation</param>
		/// <param name="Beistellungen">Beistellungen der Fremdleistung (kann auch Null sein)</param>
		private void AppendFL(Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl,
			TreeListViewItem tlviParent, Kalkulation.Kalkulation kalkulation, List<BeistellartikelObjekt> Beistellungen)
		{
			// ********* FL einfügen *********
			TreeListViewItem tlvItemAG = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
			// Outside-service row under its operation; the caller only calls this when the
			// operation has an outside service, so KalkFremdleistung is used without a check.
			tlvItemAG.Items.Sortable = false;
			string fremdleistungsBeschreibung = String.Empty;

			tlvItemAG.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Fremdleistung");
			tlvItemAG.SubItems[chNummer.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelNummer;
			tlvItemAG.SubItems[chBezeichnung.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelBezeichnung;
			Währung fremdWKZ;
			// A missing purchase price, currency ID 0 or the client currency all print the price
			// with WKZ.
			if (kalkAGGrundl.KalkFremdleistung.EKP == null ||
				kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID == 0 ||
				kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID == this.währMand.ID)
			{// Fremdleistung ist in PPS-Währung
				// The quantity is the planned run count divided by the factor to the PPS unit; for
				// example, 100 runs with a factor of 10 show 10 purchase units.
				fremdleistungsBeschreibung = Sprachtools.Translate("Lieferant") + ": " + kalkAGGrundl.KalkFremdleistung.Lieferant + " - " +
					(kalkAGGrundl.MengeAGSoll / kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit).ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " +
					kalkAGGrundl.KalkFremdleistung.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
				// When the cost does not exceed the minimum order value, that value is added in
				// brackets, using the decimal places set for sales prices.
				if (kalkAGGrundl.KalkFremdleistung.EKP != null &&
					kalkAGGrundl.KalkFremdleistung.Kosten <= kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert)
					fremdleistungsBeschreibung += " (" + Sprachtools.Translate("Mindestbestellwert:") + " " +
						kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK) + " " + WKZ + ")";
			}
			else
			{	// Fremdleistung ist in Fremdwährung
				// The foreign currency is cached on first use, just as for materials, so
				// Fremdwährungen also lists currencies of outside services.
				if (!this.währungen.TryGetValue(kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID, out fremdWKZ))
				{	// erleichtert es für den Aufrufer dieser Funktion 
					// Zugriff auf die Währungen zu erhalten, in denen z.B. die Berechnung vollzogen wurde
					fremdWKZ = Währung.GetByID(kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID);
					fremdWKZ.Tag = kalkAGGrundl.KalkFremdleistung.EKP.Fremdwährungskurs;
					this.währungen.Add(kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID, fremdWKZ);
				}
				fremdleistungsBeschreibung = Sprachtools.Translate("Lieferant") + ": " + kalkAGGrundl.KalkFremdleistung.Lieferant + " - " +
					(kalkAGGrundl.MengeAGSoll / kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit).ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " +
					kalkAGGrundl.KalkFremdleistung.EKP.EKinFremdwährung.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + fremdWKZ.WKZ;
				// Here the minimum order value is also printed with the client currency symbol
				// WKZ.
				if (kalkAGGrundl.KalkFremdleistung.EKP != null &&
					kalkAGGrundl.KalkFremdleistung.Kosten <= kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert)
					fremdleistungsBeschreibung += " (" + Sprachtools.Translate("Mindestbestellwert:") + " " +
						kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK) + " " + WKZ + ")";
			}
			// The total and the factor are set after the description; the total is in the client
			// currency, and the factor is always the outside-service factor.
			tlvItemAG.SubItems[chBeschreibung.Index].Text = fremdleistungsBeschreibung;
			tlvItemAG.SubItems[chKostenGesamt.Index].Text = kalkAGGrundl.KalkFremdleistung.Kosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			tlvItemAG.SubItems[chKostenfaktor.Index].Text = faktorFL;
			tlviParent.Items.Add(tlvItemAG);
//füge Beistellungen dazu
			if (Beistellungen!=null)
			foreach (BeistellartikelObjekt bao in Beistellungen)
			{
				// Each provided item becomes a child of the outside-service row; the caller passes
				// the list only when the value of provided items is above zero, so rows with zero
				// value do not appear.
				TreeListViewItem TI = new TreeListViewItem(new string[tlvErgebnis.Columns.Count]);
				TI.Items.Sortable = false;
				TI.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Beistellung");
				TI.SubItems[chNummer.Index].Text = bao.Artikel.Artikelnummer;
				TI.SubItems[chBezeichnung.Index].Text = Sprachtools.Translate(bao.Bezeichnung);
				// Quantity, cost and unit price use a fixed two decimals here rather than the
				// configured decimal places.
				TI.SubItems[chBeschreibung.Index].Text =
					Sprachtools.Translate("kalkuliert mit Selbstkostenpreis") + ";" +
					Sprachtools.Translate("Anzahl") + ": " + bao.Menge.ToString("n2");
				TI.SubItems[chKostenGesamt.Index].Text = bao.Kosten.ToString("n2") + " " + WKZ;			
				TI.SubItems[chKostenStück.Index].Text =	bao.Artikel.EP.ToString("n2") + " " + WKZ;
				// Surcharge unit 0 shows the surcharge as an amount in WKZ; any other unit shows
				// it as a percentage.
				TI.SubItems[chKostenfaktor.Index].Text = 
					bao.Zuschlag.ToString("n2") + (bao.ZuschlagEinheit==0?(" "+WKZ):("%"));
				tlvItemAG.Items.Add(TI);
			} 
		}
		#endregion

		#region Helfer
		/// <summary>
		/// setzt die Schrift von Arbeitsgangzeilen im Teilbaum gemäß arbeitsgängeInFettdruck
		/// </summary>
		/// <param name="tlvi">Wurzel des Teilbaums</param>
		private void SetzeAgSchrift(TreeListViewItem tlvi)
		{
			// Only rows that style their sub-items themselves are changed; AppendAG sets this for
			// operation rows, so the other rows keep their font.
			if (!tlvi.UseItemStyleForSubItems)
			{
				foreach (ListViewItem.ListViewSubItem lsvi in tlvi.SubItems)
					lsvi.Font = arbeitsgängeInFettdruck ? fontBold : fontRegular;
			}
			// Recurses into every child, so operation rows inside subassemblies are reached at any
			// depth.
			foreach (TreeListViewItem tlviKind in tlvi.Items)
				SetzeAgSchrift(tlviKind);
		}

		/// <summary>
		/// formatiert einen Geldbetrag mit mindestens vier Nachkommastellen, bei sehr kleinen Beträgen mit entsprechend mehr
		/// </summary>
		/// <param name="wert">der Betrag</param>
		/// <returns>der formatierte Betrag</returns>
		private static string print_currency_value(decimal wert)
		{
			// Uses four decimals and adds one more for each power of ten the amount falls below;
			// zero skips the loop and keeps four.
			int nachkommastellen = 4;
			// For example, 0.00003 is below 0.0001, which gives 5 places and a limit of 0.00001;
			// it is not below that, so it prints as 0.00003.
			for (decimal limit = 0.0001M; wert != 0.0M && System.Math.Abs(wert) < limit; limit /= 10)
				++nachkommastellen;
			// The "n" format also adds group separators for large amounts.
			return wert.ToString("n" + nachkommastellen.ToString());
		}

		/// <summary>
		/// erzeugt die Beschreibung der Rüst- bzw. Bearbeitungskosten einer Ressource
		/// </summary>
		/// <param name="taORts">Rüstzeit oder Stückzeit</param>
		/// <param name="rüst"><c>true</c> für Rüsten, <c>false</c> für Bearbeiten</param>
		/// <param name="mengeAGSoll">Anzahl der Durchläufe</param>
		/// <param name="kostenTATS">Kosten je Minute</param>
		/// <param name="kostenFix">fixe Kosten</param>
		/// <param name="bKalkuliert">gibt an, ob die Kosten kalkuliert werden</param>
		/// <param name="WKZ">Währungskennzeichen</param>
		/// <returns>die Beschreibung</returns>
		public static string CreateDescription(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit taORts, bool rüst,
			decimal mengeAGSoll, decimal kostenTATS, decimal kostenFix, bool bKalkuliert, string WKZ)
		{
			// When the cost kind is not calculated, both rates are zeroed, so the text still shows
			// the time but with zero cost.
			if (!bKalkuliert)
			{
				kostenTATS = 0M;
				kostenFix = 0M;
			}
			// The time is compared in whatever unit it is stored in, without conversion: above
			// 7199.9 it is described in hours, above 59.9 or exactly zero in minutes, and
			// otherwise in seconds. For example, a value of 7200 goes to hours and a rate of 0.5
			// per minute shows as 30.0000 per hour; a value of 30 goes to seconds and the same
			// rate shows as 0.0083 per second. Setup texts stop after the rate, while processing
			// texts add runs and the fixed amount.
			if (Math.Abs(taORts.Wert) > 7199.9M)
			{
				// in h sprechen TA u. TS
				return rüst ?
					Sprachtools.Translate("Kosten TA") + ": " + taORts.Convert(EinheitenTabelle.GetEinheitByID(EinheitStunde)).
					ToString("n4") + " * " + print_currency_value(kostenTATS * 60M) + " " + WKZ + "/h" :
					Sprachtools.Translate("Kosten TS") + ": " + taORts.Convert(EinheitenTabelle.GetEinheitByID(EinheitStunde)).
					ToString("n4") + " * " + print_currency_value(kostenTATS * 60M) + " " + WKZ + "/h" +
					" * " + mengeAGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " +
					Sprachtools.Translate("Durchläufe") + " + " + kostenFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			}
			else if (Math.Abs(taORts.Wert) > 59.9M || taORts.Wert == 00)
			{
				// in min sprechen TA u. TS
				return rüst ?
					Sprachtools.Translate("Kosten TA") + ": " + taORts.Convert(EinheitenTabelle.GetEinheitByID(EinheitMinute)).
					ToString("n4") + " * " + print_currency_value(kostenTATS) + " " + WKZ + "/min" :
					Sprachtools.Translate("Kosten TS") + ": " + taORts.Convert(EinheitenTabelle.GetEinheitByID(EinheitMinute)).
					ToString("n4") + " * " + print_currency_value(kostenTATS) + " " + WKZ + "/min" +
					" * " + mengeAGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " +
					Sprachtools.Translate("Durchläufe") + " + " + kostenFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			}
			else
			{
				// in s sprechen TA u. TS
				return rüst ?
					Sprachtools.Translate("Kosten TA") + ": " + taORts.Convert(EinheitenTabelle.GetEinheitByID(EinheitSekunde)).
					ToString("n4") + " * " + print_currency_value(kostenTATS / 60) + " " + WKZ + "/s" :
					Sprachtools.Translate("Kosten TS") + ": " + taORts.Convert(EinheitenTabelle.GetEinheitByID(EinheitSekunde)).
					ToString("n4") + " * " + print_currency_value(kostenTATS / 60) + " " + WKZ + "/s" +
					" * " + mengeAGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " +
					Sprachtools.Translate("Durchläufe") + " + " + kostenFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			}
		}
		#endregion Helfer
	}
}
