/*
 * Shows the result of a cost calculation as a tree of rows. Init runs the calculator for one
 * quantity break and, if that succeeds, adds one row for each unlocked work step. Under each work
 * step AppendAG nests rows for fixed costs, resources, materials, assemblies and external
 * services, and AppendBG recurses into the work steps of each assembly. Every cell is filled by
 * the Index of its column header, and amounts are formatted with decimal places from the
 * installation settings and suffixed with the client currency code. Foreign currencies found while
 * building are collected per Init and exposed through Fremdwährungen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using Globalization = WindowsControlLibrary.Globalization;
using Strukturen = WindowsControlLibrary.Strukturen;
using Währungen = WährungsModul;
using FenvitoEinrichtung = WindowsControlLibrary.FenvitoEinrichtung;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	/// <summary>
	/// Zusammenfassung für KalkulationErgebnisControl. 
	/// </summary>
	public class KalkulationErgebnisControl : System.Windows.Forms.UserControl
	{
		private KalkulationErgebnisTreeView tlvErgebnis;
		private System.Windows.Forms.ColumnHeader chTree;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chBeschreibung;
		private System.Windows.Forms.ColumnHeader chKostenGesamt;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chDurchlaufzeit;
		private System.Windows.Forms.ColumnHeader chKostenStück;
		private System.Windows.Forms.ColumnHeader chBearbZeit;
		private System.Windows.Forms.ColumnHeader chStückzeit;
		private System.Windows.Forms.ColumnHeader chKostenfaktor;
		private System.Windows.Forms.ColumnHeader chFixeKosten;
		/// <summary>
		/// Currency code appended to every amount. It stays "?" when no current user exists at
		/// construction. Otherwise it is the client currency's WKZ, or its Kurzbez when WKZ is the
		/// empty string.
		/// </summary>
		private string WKZ = "?";
		/// <summary>
		/// The four faktor fields hold the calculation's cost factors as percentage texts, written
		/// by Init. They fill the Kostenfaktor column of external-service rows, material and
		/// stock-assembly rows, personnel resource rows and all other resource rows.
		/// </summary>
		private string faktorFL;
		private string faktorMat;
		private string faktorPer;
		private string faktorRes;
		/// <summary>
		/// Client currency. A purchase price with no EKP, with foreign-currency ID 0 or with this
		/// currency's ID is described in WKZ rather than in a foreign currency code.
		/// </summary>
		private Währungen.Währung währMand;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Static fonts shared by every instance of the control: 12-pixel Arial, bold and regular,
		/// applied only to work-step rows.
		/// </summary>
		private static Font fontBold= new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel); 
		private static Font fontRegular = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
		/// <summary>
		/// Foreign currencies keyed by ID, filled lazily while rows are built and cleared at the
		/// start of each Init. Tag holds the exchange rate of the first price seen with that ID.
		/// </summary>
		private SortedList<int, WährungsModul.Währung> währungen = new SortedList<int, Währungen.Währung>();
		private System.Windows.Forms.MenuItem miAgFett;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Starts true, which matches the menu text "nicht hervorheben" that the constructor gives
		/// miAgFett.
		/// </summary>
		private bool arbeitsgängeInFettdruck = true;
		private Benutzerverwaltung.User user;
		public KalkulationErgebnisTreeView TreeListView
		{
			get { return tlvErgebnis; }
		}	

		/// <summary>
		/// Values of the sorted list, so currencies come in ascending ID order and reflect only the
		/// most recent Init.
		/// </summary>
		public IList<Währungen.Währung> Fremdwährungen 
		{
			get { return währungen.Values; }
		}

		/// <summary>
		/// Hidden from designer serialization. The setter acts only on a real change: it restyles
		/// rows that already exist and flips the menu text. Rows built later read the flag in
		/// AppendAG.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool ArbeitsgängeInFettdruck
		{
			get { return arbeitsgängeInFettdruck; }
			set
			{
				if (value != arbeitsgängeInFettdruck)
				{
					arbeitsgängeInFettdruck = value;
					Font font;
					if (value)
						font = fontBold; 
					else 
						font = fontRegular;
					
					// Work steps are restyled at every level, including those nested under
					// assemblies.
					SetzeAGFont(tlvErgebnis.Items, font);
					
					// The menu text names what the next click will do, so while bold is on it
					// offers to turn bold off.
					if (value)
						miAgFett.Text = Globalization.Sprachtools.Translate("Arbeitsgänge nicht hervorheben");
					else 
						miAgFett.Text = Globalization.Sprachtools.Translate("Arbeitsgänge hervorheben");
				}
			}
		}
	
	
		#region Constructor

		/// <summary>
		/// Runs the designer setup first. With no current user it returns at once, leaving WKZ as
		/// "?", währMand null and the context menu without the added items.
		/// </summary>
		public KalkulationErgebnisControl()
		{
			// Diese Eigenschaft ist für den Windows-Formular-Designer erforderlich.
			InitializeComponent();

			if (Benutzerverwaltung.User.Current == null) return;
			
			user = Benutzerverwaltung.User.Current;

			this.währMand = Benutzerverwaltung.User.Current.Mandant.Währung;

			// For example, an empty WKZ and a Kurzbez of "EUR" makes every amount end in " EUR".
			WKZ = user.Mandant.Währung.WKZ != ""
				? user.Mandant.Währung.WKZ
				: user.Mandant.Währung.Kurzbez;

			// Adds a separator and three items to the tree's existing context menu. miAgFett is
			// kept in a field so the bold toggle can change its text.
			tlvErgebnis.ContextMenu.MenuItems.Add("-");
			
			tlvErgebnis.ContextMenu.MenuItems.Add(
				miAgFett = new MenuItem(Globalization.Sprachtools.Translate("Arbeitsgänge nicht hervorheben"),
				new EventHandler(miAgFett_Click)));

			tlvErgebnis.ContextMenu.MenuItems.Add("-");

            tlvErgebnis.ContextMenu.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("alle aufklappen"), new EventHandler(miAufklappen_Click)));

            tlvErgebnis.ContextMenu.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("alle zuklappen"), new EventHandler(miZuklappen_Click)));
		}

		#endregion

		#region Methoden
		
		/// <summary>
		/// Toggles through the property so that the fonts and the menu text change together.
		/// </summary>
		private void miAgFett_Click(object sender, System.EventArgs e) { ArbeitsgängeInFettdruck = !arbeitsgängeInFettdruck; }

		/// <summary>
		/// Walks the whole tree depth first. A row counts as a work step when its type cell equals
		/// the translated "Arbeitsgang", the same text AppendAG writes there. Matching rows get the
		/// font on every cell, and children are visited whether their parent matches or not.
		/// </summary>
		private void SetzeAGFont(TreeListViewItemCollection items, Font font)
		{
			foreach (TreeListViewItem tlvi in items)
			{
				if (tlvi.SubItems[chTyp.Index].Text == Globalization.Sprachtools.Translate("Arbeitsgang"))
					foreach (ListViewItem.ListViewSubItem lvsi in tlvi.SubItems)
						lvsi.Font = font;
				SetzeAGFont(tlvi.Items, font);
			}
		}
		
		/// <summary>
		/// Iterates only the top-level rows of the tree.
		/// </summary>
		private void miZuklappen_Click(object sender, System.EventArgs e)
		{
			foreach (TreeListViewItem item in tlvErgebnis.Items)
				item.Collapse();
		}

		private void miAufklappen_Click(object sender, System.EventArgs e)
		{
			foreach (TreeListViewItem item in tlvErgebnis.Items)
				item.Expand();
		}

		/// <summary>
		/// Rebuilds the whole display for one quantity break. It clears the currency list, the rows
		/// and the supplier cache, then runs the calculator. If the calculator reports failure, the
		/// message label replaces the tree.
		/// </summary>
		public void Init(KalkMengenStaffel kms, Kalkulation kalkulation)
		{
			this.währungen.Clear();
			// The currency caching flag is saved here and restored in finally, so any change made
			// during calculation or row building is undone, even when an exception is thrown.
			bool currentCachingState = Währungen.Währung.CacheDataFromDB_Währung;

			try
			{
				// Emptied before calculating, so a failed calculation leaves no stale rows behind
				// the message label.
				this.tlvErgebnis.Empty();
				KalkulationLieferantenCache.ClearCache();

				// On a false result the method returns before the faktor fields are reassigned, so
				// they keep the values from the previous Init.
				if (!Kalkulation2.Kalkulator.KalkulierenOptional(kms, kalkulation, false, null, null, true))
				{
					this.tlvErgebnis.Visible = false;
					this.label1.Visible = true;
					return;
				}

				// Rounded to four places and then formatted with n4 in the current culture. For
				// example, 12.345678 becomes 12.3457 followed by " %".
				this.faktorFL = decimal.Round(kalkulation.FaktorFremdleistung, 4).ToString("n4") + " %";
				this.faktorMat = decimal.Round(kalkulation.FaktorMaterial, 4).ToString("n4") + " %";
				this.faktorPer = decimal.Round(kalkulation.FaktorPersonal, 4).ToString("n4") + " %";
				this.faktorRes = decimal.Round(kalkulation.FaktorRessourcen, 4).ToString("n4") + " %";
				this.tlvErgebnis.Visible = true;
				this.label1.Visible = false;
				
				// Turning sorting off keeps rows in the order the calculation lists them.
				tlvErgebnis.Items.Sortable = false;

				// Work steps with Kalkulationssperre set are skipped together with everything
				// beneath them. The rest receive the calculation's lot size and the break's
				// MengeAb as the upper quantity.
				foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
				{
					if (!kalkAGGrundl.Kalkulationssperre)
					{
						AppendAG(kalkAGGrundl, null, kalkulation.Losgröße, kms.MengeAb, kalkulation);
					}
				}
				this.tlvErgebnis.ExpandAll();
			}
			finally
			{
				Währungen.Währung.CacheDataFromDB_Währung = currentCachingState;
			}
		}

		public void Clear()
		{
			this.tlvErgebnis.Empty();
		}

		/// <summary>
		/// Builds the row for one work step and then appends its children. The row goes under
		/// tlviParent, or at top level when tlviParent is null. oberMenge is the quantity that
		/// per-piece values are divided by.
		/// </summary>
		private void AppendAG(KalkAGGrundlagen kalkAGGrundl, TreeListViewItem tlviParent, WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation kalkulation)
		{
			// The string array is sized to the column count, so every SubItems index used below
			// exists.
			TreeListViewItem tlviAG = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
			// Must be false so the fonts set on individual cells take effect instead of the row
			// style.
			tlviAG.UseItemStyleForSubItems = false;
			tlviAG.Items.Sortable = false;

			tlviAG.SubItems[chTyp.Index].Text = Globalization.Sprachtools.Translate("Arbeitsgang");
			tlviAG.SubItems[chNummer.Index].Text = kalkAGGrundl.Nummer;
			tlviAG.SubItems[chBezeichnung.Index].Text = kalkAGGrundl.Bezeichnung;

			// An upper quantity of zero is treated as 1 to avoid dividing by zero. For example,
			// costs of 250 with an upper quantity of 100 give 2.50 per piece.
			decimal decKostenAGProStk = kalkAGGrundl.Kosten / (oberMenge.Wert == 0 ? 1 : oberMenge.Wert);
			tlviAG.SubItems[chKostenStück.Index].Text = decKostenAGProStk.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			
			// Throughput time. An internal step takes MengeAGSoll times the per-piece time, using
			// the machine time when it is nonzero and the labour time otherwise, then adds TA,
			// waiting time and transport time. For example, 10 × 30 + 120 + 0 + 0 = 420. An
			// external service uses its delivery time, or zero in unit 11.
			WertEinheit taORts;
			if (kalkAGGrundl.KalkFremdleistung == null)
			{
				if (kalkAGGrundl.TSMaschine.Wert != 0)
					taORts = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSMaschine + kalkAGGrundl.TA + kalkAGGrundl.Wartezeit + kalkAGGrundl.Transportzeit;
				else
					taORts = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSLohn + kalkAGGrundl.TA + kalkAGGrundl.Wartezeit + kalkAGGrundl.Transportzeit;
			}
			else
			{
				if (kalkAGGrundl.KalkFremdleistung.Lieferzeit != null)
					taORts = kalkAGGrundl.KalkFremdleistung.Lieferzeit;
				else
					taORts = new WertEinheit(0, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11));
			}

			// Per-piece time is worked on a separate WertEinheit, converted to unit 11 and divided
			// by the upper quantity, with zero again treated as 1. For example, 420 / 100 = 4.2.
			WertEinheit taORts_stk = new WertEinheit(taORts);
			taORts_stk.ConvertTo(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11));
			taORts_stk.Wert /= (oberMenge.Wert == 0 ? 1 : oberMenge.Wert);

			// Zero or negative times leave the cell empty rather than showing a zero time.
			tlviAG.SubItems[chDurchlaufzeit.Index].Text = taORts.Wert > 0
				?   WertEinheit.Time2String(taORts.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11)), PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit)
				: "";

			tlviAG.SubItems[chStückzeit.Index].Text = taORts_stk.Wert > 0
				?   WertEinheit.Time2String(taORts_stk, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit)
				: "";

			// Processing time is only MengeAGSoll times the per-piece time, without setup, waiting
			// or transport. External services get zero here, which leaves the cell empty.
			WertEinheit teilmenge;
			if (kalkAGGrundl.KalkFremdleistung == null)
			{
				if (kalkAGGrundl.TSMaschine.Wert != 0)
					teilmenge = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSMaschine;
				else
					teilmenge = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSLohn;
			}
			else
			{
				teilmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0m, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11));
			}
			
			tlviAG.SubItems[chBearbZeit.Index].Text = teilmenge.Wert > 0
				? WertEinheit.Time2String(teilmenge.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11)), PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit)
				: "";
			
			// The description is the work step's own text followed by its scrap percentage and
			// fixed scrap quantity.
			tlviAG.SubItems[chBeschreibung.Index].Text =
				kalkAGGrundl + " (" + Globalization.Sprachtools.Translate("Ausschuss") + " "
				+ kalkAGGrundl.AusschussQuote + " % + " 
				+ kalkAGGrundl.Ausschuss + " " 
				+ Globalization.Sprachtools.Translate("fix)");

			tlviAG.SubItems[chKostenGesamt.Index].Text = kalkAGGrundl.Kosten.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			// Fixed costs per run multiplied by the number of runs, the same product the
			// fixed-cost child row shows as its total.
			decimal fixeKostenDA = kalkAGGrundl.FixeKosten * kalkAGGrundl.MengeAGSoll;
			tlviAG.SubItems[chFixeKosten.Index].Text = fixeKostenDA.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			
			// The row is attached before its children are built, so nested assembly steps find a
			// parent that is already in the tree.
			if (tlviParent != null) tlviParent.Items.Add(tlviAG);
			else tlvErgebnis.Items.Add(tlviAG);

			// Children follow in a fixed order: the fixed-cost row, then resources, materials,
			// assemblies and finally the external service.
			AppendFixeKosten(kalkAGGrundl, tlviAG);

				// Ressourcen anzeigen
			if (kalkAGGrundl.KalkRessourcen.Count > 0)
			{
				foreach (KalkResGrundlagen ressource in kalkAGGrundl.KalkRessourcen)
				{
					// A resource flagged as both setter and operator gets two rows. A resource
					// with neither flag gets none.
					if (ressource.IsRüster)
						AppendResRüsten(kalkAGGrundl, ressource, tlviAG, kalkulation);
					if (ressource.IsBearbeiter)
						AppendResBearbeiten(kalkAGGrundl, ressource, tlviAG, kalkulation);
				}
			}


			if (kalkAGGrundl.KalkMaterialien.Count > 0)
			{
				foreach (KalkMatGrundlagen kalkMat in kalkAGGrundl.KalkMaterialien)
				{
					AppendMat(kalkAGGrundl, kalkMat, tlviAG, losgroesse, oberMenge, kalkulation);
				}
			}

			if (kalkAGGrundl.KalkBaugruppen.Count > 0)
			{
				foreach (KalkBgGrundlagen kalkBG in kalkAGGrundl.KalkBaugruppen)
				{
					AppendBG(kalkAGGrundl, kalkBG, tlviAG, losgroesse, oberMenge, kalkulation);
				}
			}

			if (kalkAGGrundl.KalkFremdleistung != null)
			{
				// Supply items are passed only when their total value is positive; otherwise
				// AppendFL adds no supply rows.
				AppendFL(kalkAGGrundl, tlviAG, kalkulation, kalkAGGrundl.KalkFremdleistung.WertBeistellungen > 0 ? kalkAGGrundl.KalkFremdleistung.Beistellungen : null);
			}
			
			// Bold is applied here only when the row is created. Later toggles reach existing rows
			// through SetzeAGFont.
			if (arbeitsgängeInFettdruck)
			{
				foreach(ListViewItem.ListViewSubItem lvsi in tlviAG.SubItems)
					lvsi.Font = fontBold; 
			}
		}

		/// <summary>
		/// Adds the fixed-cost child row for a work step, even when the fixed costs are zero. Its
		/// description reads runs × cost per run, and its total is the same product that AppendAG
		/// shows in the fixe Kosten column.
		/// </summary>
		private void AppendFixeKosten(KalkAGGrundlagen kalkAGGrundl, TreeListViewItem tlviParent)
		{
			TreeListViewItem tlviRes = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
			tlviRes.Items.Sortable = false;
			tlviRes.SubItems[chTyp.Index].Text = "";
			tlviRes.SubItems[chBezeichnung.Index].Text = Globalization.Sprachtools.Translate("fixe AG - Kosten");
			tlviRes.SubItems[chBeschreibung.Index].Text =
				Globalization.Sprachtools.Translate("Kosten")
				+ ": " + kalkAGGrundl.MengeAGSoll.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) 
				+ " " + Globalization.Sprachtools.Translate("Durchläufe") + " * " +
				kalkAGGrundl.FixeKosten.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) 
				+ " " + WKZ + " / " + Globalization.Sprachtools.Translate("Durchlauf");		
			tlviRes.SubItems[chKostenGesamt.Index].Text = (kalkAGGrundl.FixeKosten * kalkAGGrundl.MengeAGSoll).ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			tlviParent.Items.Add(tlviRes);
		}


		/// <summary>
		/// Adds the setup row for one resource. The description uses the step's TA with the setup
		/// flag, zero runs and zero fixed cost, so it shows only setup time times rate. The total
		/// comes from KostenRüsten.
		/// </summary>
		private void AppendResRüsten(KalkAGGrundlagen kalkAGGrundl, KalkResGrundlagen kalkResGrundl, TreeListViewItem tlviParent, Kalkulation kalkulation)
		{
			TreeListViewItem tlviRes = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
			tlviRes.Items.Sortable = false;
			tlviRes.SubItems[chTyp.Index].Text = kalkResGrundl.RessourcenTyp.ToString();
			tlviRes.SubItems[chNummer.Index].Text = kalkResGrundl.Nummer;
			tlviRes.SubItems[chBezeichnung.Index].Text = kalkResGrundl.Bezeichnung;
			// The cost factor depends on the three Arbeitskraft structure types, while the
			// description branch depends on IsHumanRessource. The two checks are made separately.
			if (kalkResGrundl.RessourcenTyp == Strukturen.StrukturTyp.Arbeitskraft ||
				 kalkResGrundl.RessourcenTyp == Strukturen.StrukturTyp.Arbeitskraftgruppe ||
				 kalkResGrundl.RessourcenTyp == Strukturen.StrukturTyp.Arbeitskraftpool)
				tlviRes.SubItems[chKostenfaktor.Index].Text = faktorPer;
			else
				tlviRes.SubItems[chKostenfaktor.Index].Text = faktorRes;

			// Rates count as calculated when no calculation is given or when it includes labour
			// costs (or machine costs, for the second flag). Otherwise CreateDescription shows
			// zero rates.
			bool bLoehnKalkuliert = kalkulation == null || (kalkulation != null && kalkulation.LohnKosten);
			bool bMaschKalkuliert = kalkulation == null || (kalkulation != null && kalkulation.MaschinenKosten);

			if (Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
			{
				tlviRes.SubItems[chBeschreibung.Index].Text = CreateDescription(kalkAGGrundl.TA, true, 0, kalkResGrundl.KostenTA, 0, bLoehnKalkuliert, WKZ);
			}
			else if (!Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
				tlviRes.SubItems[chBeschreibung.Index].Text = CreateDescription(kalkAGGrundl.TA, true, 0, kalkResGrundl.KostenTA, 0, bMaschKalkuliert, WKZ);
			else throw new ApplicationException(Globalization.Sprachtools.Translate("Unbekannter Ressourcentyp!"));

			tlviRes.SubItems[chKostenGesamt.Index].Text = kalkResGrundl.KostenRüsten.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			tlviParent.Items.Add(tlviRes);
		}

		/// <summary>
		/// Adds the processing row for one resource. Human resources are described with the labour
		/// per-piece time and the labour flag, all others with the machine time and the machine
		/// flag. Both include the number of runs and the fixed costs.
		/// </summary>
		private void AppendResBearbeiten(KalkAGGrundlagen kalkAGGrundl, KalkResGrundlagen kalkResGrundl, TreeListViewItem tlviParent, Kalkulation kalkulation)
		{
			TreeListViewItem tlviRes = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
			tlviRes.Items.Sortable = false;
			tlviRes.SubItems[chTyp.Index].Text = kalkResGrundl.RessourcenTyp.ToString();
			tlviRes.SubItems[chNummer.Index].Text = kalkResGrundl.Nummer;
			tlviRes.SubItems[chBezeichnung.Index].Text = kalkResGrundl.Bezeichnung;
			if (kalkResGrundl.RessourcenTyp == Strukturen.StrukturTyp.Arbeitskraft ||
				kalkResGrundl.RessourcenTyp == Strukturen.StrukturTyp.Arbeitskraftgruppe ||
				kalkResGrundl.RessourcenTyp == Strukturen.StrukturTyp.Arbeitskraftpool)
				tlviRes.SubItems[chKostenfaktor.Index].Text = faktorPer;
			else
				tlviRes.SubItems[chKostenfaktor.Index].Text = faktorRes;

			bool bLoehnKalkuliert = kalkulation == null || (kalkulation != null && kalkulation.LohnKosten);
			bool bMaschKalkuliert = kalkulation == null || (kalkulation != null && kalkulation.MaschinenKosten);

			if (Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
			{
				tlviRes.SubItems[chBeschreibung.Index].Text = CreateDescription(kalkAGGrundl.TSLohn, false, kalkAGGrundl.MengeAGSoll, kalkResGrundl.KostenTS, kalkResGrundl.KostenFix, bLoehnKalkuliert, WKZ);
			}
			else if (!Ressourcen.Hilfsklassen.RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
				tlviRes.SubItems[chBeschreibung.Index].Text = CreateDescription(kalkAGGrundl.TSMaschine, false, kalkAGGrundl.MengeAGSoll, kalkResGrundl.KostenTS, kalkResGrundl.KostenFix, bMaschKalkuliert, WKZ);
			else
				throw new ApplicationException(Globalization.Sprachtools.Translate("Unbekannter Ressourcentyp!"));

			tlviRes.SubItems[chKostenGesamt.Index].Text = kalkResGrundl.KostenBearbeiten.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			// The fixe Kosten column shows the resource's own fixed costs, unlike the work-step
			// row, which shows fixed costs times runs.
			tlviRes.SubItems[chFixeKosten.Index].Text = kalkResGrundl.KostenFix.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			tlviParent.Items.Add(tlviRes);
		}

		/// <summary>
		/// Adds one material row under a work step. The description depends on whether the material
		/// refers to a catalogue article and which currency its price uses. The total cost is
		/// always shown in the client currency.
		/// </summary>
		private void AppendMat(KalkAGGrundlagen kalkAGGrundl, KalkMatGrundlagen kalkMatGrundl, TreeListViewItem tlviParent, WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation kalkulation)
		{
			TreeListViewItem tlviMat = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
			tlviMat.Items.Sortable = false;
			tlviMat.SubItems[chTyp.Index].Text = Globalization.Sprachtools.Translate("Material");
			tlviMat.SubItems[chNummer.Index].Text = kalkMatGrundl.Nummer;
			tlviMat.SubItems[chBezeichnung.Index].Text = kalkMatGrundl.Bezeichnung;
			tlviMat.SubItems[chKostenfaktor.Index].Text = faktorMat;

			// The minimum quantity is zero in the material's current unit unless VariantenID is
			// above 1, in which case the material factor with its unit is used.
			WertEinheit minStueck = new WertEinheit(0,kalkMatGrundl.MengeVar.AktEinheit);
			if (kalkMatGrundl.VariantenID > 1)
				minStueck = kalkMatGrundl.GetMaterialFaktorMitEinheit();

			// The output quantity is used as the basis. When it is zero, the upper quantity takes
			// its place.
			decimal menge_stk = kalkAGGrundl.Ausbringmenge;

			// The basis is either the output quantity or the number of runs, depending on
			// MaterialBezug. Both branches also pass the variable quantity, the fixed quantity and
			// the minimum.
			WertEinheit teilmenge = kalkMatGrundl.MaterialBezug == Enumerations.MatBgBezug.BezugAufAusbringgröße
				? PPSUtils.KalkulationMatrix.BerechneMaterialMenge(menge_stk == 0 ? oberMenge.Wert : menge_stk, kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, minStueck)
				: PPSUtils.KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, minStueck); // teilmenge = (Anzahl AGs * Faktor var) + fix

			if (kalkMatGrundl.VariantenID > 1) // Bezug auf Katalogartikel
			{
				// When the catalogue unit is missing, it is saved through the calculation before
				// the catalogue quantity is read below.
				if (kalkMatGrundl.KatalogartikelEinheit == null)
				{
					// alte Kalkulation
					WertEinheit KatMenge = new WertEinheit(1, minStueck.AktEinheit);
					kalkMatGrundl.SaveKatalogartikelMengeUndEinheit(kalkulation);
				}

				// The catalogue quantity is looked up from the article's quantity breaks for the
				// computed quantity.
				decimal dKatMenge = kalkMatGrundl.GetKatalogartikelMengeNachMengenstaffel(teilmenge);
				// A LieferantID of -2 takes the unit symbol of the PPS unit; any other ID uses the
				// stored catalogue unit.
				string strEinheit = (kalkMatGrundl.LieferantID != -2
					? kalkMatGrundl.KatalogartikelEinheit
					: WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(kalkMatGrundl.PPSEinheitID).Einheitenzeichen);

				if (kalkMatGrundl.EKP == null || kalkMatGrundl.EKP.FremdwährungID == 0 || kalkMatGrundl.EKP.FremdwährungID == währMand.ID)
				{
					tlviMat.SubItems[chBeschreibung.Index].Text =
						Globalization.Sprachtools.Translate("Lieferant") + ": " + kalkMatGrundl.Lieferant
						+ " - " + teilmenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
						+ " (" + dKatMenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
						+ " " + strEinheit
						+ " * " + kalkMatGrundl.EK.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
						+ " " + WKZ + "/" + strEinheit + ")";
				}
				else
				{
					Währungen.Währung fremdwährung;
					// Only the first price seen for a currency ID sets Tag. A later price in the
					// same currency with a different rate leaves the stored rate unchanged.
					if (!währungen.TryGetValue(kalkMatGrundl.EKP.FremdwährungID, out fremdwährung))
					{
						fremdwährung = Währungen.Währung.GetByID(kalkMatGrundl.EKP.FremdwährungID);
						fremdwährung.Tag = kalkMatGrundl.EKP.Fremdwährungskurs;
						währungen.Add(kalkMatGrundl.EKP.FremdwährungID, fremdwährung);
					}

					tlviMat.SubItems[chBeschreibung.Index].Text =
						Globalization.Sprachtools.Translate("Lieferant") + ": " + kalkMatGrundl.Lieferant
						+ " - " + teilmenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
						+ " (" + dKatMenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
						+ " " + strEinheit
						+ " * " + kalkMatGrundl.EKP.EKinFremdwährung.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
						+ " " + fremdwährung.WKZ + "/" + strEinheit + ")";
				}
			}
			else
			{
				// Without a catalogue article the description is just supplier, quantity and unit
				// price in the client currency.
				tlviMat.SubItems[chBeschreibung.Index].Text =
					Globalization.Sprachtools.Translate("Lieferant")
					+ ": " + kalkMatGrundl.Lieferant
					+ " - " + teilmenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
					+ " * " + kalkMatGrundl.EK.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
					+ " " + WKZ;
			}

			tlviMat.SubItems[chKostenGesamt.Index].Text = kalkMatGrundl.Kosten.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;

			tlviParent.Items.Add(tlviMat);
		}


		/// <summary>
		/// Adds one assembly row, an optional drawing-number row and, recursively, the assembly's
		/// unlocked work steps. The quantity computed here becomes the upper quantity for those
		/// steps.
		/// </summary>
		private void AppendBG(KalkAGGrundlagen kalkAGGrundl, KalkBgGrundlagen kalkBGGrundl, TreeListViewItem tlviParent, WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation kalkulation)
		{
			TreeListViewItem tlviBG = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
			tlviBG.Items.Sortable = false;
			tlviBG.SubItems[chTyp.Index].Text = Globalization.Sprachtools.Translate("Baugruppe");
			tlviBG.SubItems[chNummer.Index].Text = kalkBGGrundl.Nummer;
			tlviBG.SubItems[chBezeichnung.Index].Text = kalkBGGrundl.Bezeichnung;

			// Only stock withdrawals show the material cost factor; other kinds of assembly leave
			// the cell empty.
			if (kalkBGGrundl.Baugruppenbezugsart == PPS.Planung.Technologien.Kalkulation.Datenklassen.BaugruppenBezugsArt.Lagerentnahme)
				tlviBG.SubItems[chKostenfaktor.Index].Text = faktorMat;

			// Uses the same quantity basis rule as materials, but with no minimum quantity.
			WertEinheit teilmenge = kalkBGGrundl.BaugruppenBezug == Enumerations.MatBgBezug.BezugAufAusbringgröße
				? PPSUtils.KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge == 0 ? oberMenge.Wert : kalkAGGrundl.Ausbringmenge, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, null)
				: PPSUtils.KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, null);

			if (kalkBGGrundl.VariantenID > 1) // Bezug auf Katalogartikel
			{
				if (kalkBGGrundl.KatalogartikelEinheit == null) kalkBGGrundl.SaveKatalogartikelMengeUndEinheit(kalkulation);

				decimal dKatMenge = kalkBGGrundl.GetKatalogartikelMengeNachMengenstaffel(teilmenge);
				string sKatEinheit = kalkBGGrundl.KatalogartikelEinheit;

				// For catalogue articles, stock withdrawals show the supplier price in the client
				// or foreign currency, and in-house production shows only the quantity. Any other
				// kind, and every assembly with VariantenID 1 or below, gets no description.
				if (kalkBGGrundl.Baugruppenbezugsart == Datenklassen.BaugruppenBezugsArt.Lagerentnahme)
				{
					//Waehrung
					if (kalkBGGrundl.EKP == null || kalkBGGrundl.EKP.FremdwährungID == 0 || kalkBGGrundl.EKP.FremdwährungID == währMand.ID)
					{
						tlviBG.SubItems[chBeschreibung.Index].Text =
							Globalization.Sprachtools.Translate("Lieferant") + ": " + kalkBGGrundl.Lieferant
							+ " - " + teilmenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
							+ " (" + dKatMenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
							+ " " + sKatEinheit
							+ " * " + kalkBGGrundl.EK.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
							+ " " + WKZ + "/" + sKatEinheit + ")";
					}
					else
					{
						Währungen.Währung fremdwährung;
						if (!währungen.TryGetValue(kalkBGGrundl.EKP.FremdwährungID, out fremdwährung))
						{
							fremdwährung = Währungen.Währung.GetByID(kalkBGGrundl.EKP.FremdwährungID);
							fremdwährung.Tag = kalkBGGrundl.EKP.Fremdwährungskurs;
							währungen.Add(kalkBGGrundl.EKP.FremdwährungID, fremdwährung);
						}

						tlviBG.SubItems[chBeschreibung.Index].Text =
							Globalization.Sprachtools.Translate("Lieferant") + ": " + kalkBGGrundl.Lieferant
							+ " - " + teilmenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
							+ " (" + dKatMenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
							+ " " + sKatEinheit
							+ " * " + kalkBGGrundl.EKP.EKinFremdwährung.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
							+ " " + fremdwährung.WKZ + "/" + sKatEinheit + ")";
					}
				}
				else if (kalkBGGrundl.Baugruppenbezugsart == Datenklassen.BaugruppenBezugsArt.Eigenfertigung)
				{
					tlviBG.SubItems[chBeschreibung.Index].Text =
						Globalization.Sprachtools.Translate("Eigenfertigung") + ": " + teilmenge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				}
			}

			tlviBG.SubItems[chKostenGesamt.Index].Text = kalkBGGrundl.Kosten.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			// The assembly row is attached before its drawing-number row and sub-steps are added
			// beneath it.
			tlviParent.Items.Add(tlviBG);
			// The drawing-number row is added only when the number is not the empty string, and it
			// fills only the Bezeichnung cell.
			if (kalkBGGrundl.Zeichnungsnummer != "")
			{
				TreeListViewItem tlviData = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
				tlviData.SubItems[chBezeichnung.Index].Text =
					Globalization.Sprachtools.Translate("Zeichn.-Nr.") + ": " + kalkBGGrundl.Zeichnungsnummer;
				tlviBG.Items.Add(tlviData);
			}

			// Sub-steps divide their per-piece values by the assembly quantity. For example, a
			// sub-step costing 20 under a quantity of 4 shows 5 per piece. The recursion goes as
			// deep as assemblies are nested.
			foreach (KalkAGGrundlagen kalkAGGrundlSub in kalkBGGrundl.KalkArbeitsgänge)
			{
				if (!kalkAGGrundlSub.Kalkulationssperre)
				{
					AppendAG(kalkAGGrundlSub, tlviBG, kalkBGGrundl.Losgroesse, teilmenge, kalkulation);
				}
			}
		}

		/// <summary>
		/// Adds the external-service row and any supply-item rows under it. The quantity shown is
		/// MengeAGSoll divided by FaktorZuPPSeinheit, so 100 runs with a factor of 10 are shown as
		/// 10.
		/// </summary>
		private void AppendFL(KalkAGGrundlagen kalkAGGrundl, TreeListViewItem tlviParent, Kalkulation kalkulation, List<WaWi.Artikel.Artikelstamm.BeistellartikelObjekt> Beistellungen)
		{
			TreeListViewItem tlviMat = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
			tlviMat.Items.Sortable = false;
			string Zusatztext = string.Empty;
			tlviMat.SubItems[chTyp.Index].Text = Globalization.Sprachtools.Translate("Fremdleistung");
			tlviMat.SubItems[chNummer.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelNummer;
			tlviMat.SubItems[chBezeichnung.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelBezeichnung;

			//Fremdwaehrung
			if (kalkAGGrundl.KalkFremdleistung.EKP == null || kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID == 0 || kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID == währMand.ID)
			{
				Zusatztext =
					Globalization.Sprachtools.Translate("Lieferant") + ": " + kalkAGGrundl.KalkFremdleistung.Lieferant
					+ " - " + (kalkAGGrundl.MengeAGSoll / kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit).ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
					+ " * " + kalkAGGrundl.KalkFremdleistung.EK.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
					+ " " + WKZ;
				// A note with the minimum order value is appended when the costs do not exceed it.
				// The note uses the sales-price decimal places and the client currency code.
				if (kalkAGGrundl.KalkFremdleistung.EKP != null && kalkAGGrundl.KalkFremdleistung.Kosten <= kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert)
					Zusatztext +=
					" (" + Globalization.Sprachtools.Translate("Mindestbestellwert:") + " "
					+ kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK)
					+ " " + WKZ
					+ ")";
			}
			else
			{
				Währungen.Währung fremdwährung;
				if (!währungen.TryGetValue(kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID, out fremdwährung))
				{
					fremdwährung = Währungen.Währung.GetByID(kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID);
					fremdwährung.Tag = kalkAGGrundl.KalkFremdleistung.EKP.Fremdwährungskurs;
					währungen.Add(kalkAGGrundl.KalkFremdleistung.EKP.FremdwährungID, fremdwährung);
				}

				Zusatztext =
					Globalization.Sprachtools.Translate("Lieferant") + ": " + kalkAGGrundl.KalkFremdleistung.Lieferant
					+ " - " + (kalkAGGrundl.MengeAGSoll / kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit).ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
					+ " * " + kalkAGGrundl.KalkFremdleistung.EKP.EKinFremdwährung.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
					+ " " + fremdwährung.WKZ;
				// This note uses WKZ even though the unit price before it is shown in the foreign
				// currency.
				if (kalkAGGrundl.KalkFremdleistung.EKP != null && kalkAGGrundl.KalkFremdleistung.Kosten <= kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert)
					Zusatztext +=
					" (" + Globalization.Sprachtools.Translate("Mindestbestellwert:") + " "
					+ kalkAGGrundl.KalkFremdleistung.EKP.MindestBestellwert.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK)
					+ " " + WKZ
					+ ")";
			}

			tlviMat.SubItems[chBeschreibung.Index].Text = Zusatztext;
			tlviMat.SubItems[chKostenGesamt.Index].Text = kalkAGGrundl.KalkFremdleistung.Kosten.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			tlviMat.SubItems[chKostenfaktor.Index].Text = faktorFL;
			tlviParent.Items.Add(tlviMat);
			//Beistellungsartikel
			if (Beistellungen != null)
			{
				// Each supply item becomes a child row of the external-service row, labelled
				// Beistellung or Halbzeug depending on its type.
				foreach (WaWi.Artikel.Artikelstamm.BeistellartikelObjekt Beistellung in Beistellungen)
				{
					TreeListViewItem tlviBeistell = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count], false);
					tlviBeistell.Items.Sortable = false;
					string Beistellungstext = string.Empty;
					tlviBeistell.SubItems[chTyp.Index].Text = Beistellung.Typ == WaWi.Artikel.Artikelstamm.BeistellartikelObjektTyp.Beistellung ? Globalization.Sprachtools.Translate("Beistellung") : Globalization.Sprachtools.Translate("Halbzeug");
					tlviBeistell.SubItems[chNummer.Index].Text = Beistellung.Artikel.Artikelnummer;
					tlviBeistell.SubItems[chBezeichnung.Index].Text = Globalization.Sprachtools.TranslateVar(Beistellung.Bezeichnung);
					// When MengeFix is false the text reads quantity × item quantity × price;
					// otherwise the first factor is left out. The price is rounded to two places
					// for display only.
					Beistellungstext =
					Globalization.Sprachtools.Translate("kalkuliert mit Selbstkostenpreis") + "- "
					+ (Beistellung.MengeFix ? "" : (kalkAGGrundl.MengeAGSoll / kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit).ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * ")
					+ Beistellung.Menge.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
					+ " * " + Decimal.Round(Beistellung.Artikel.EP, 2).ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
					+ " " + WKZ;

					tlviBeistell.SubItems[chBeschreibung.Index].Text = Beistellungstext;
					// The total uses the unrounded price. For example, a price of 1.234, an item
					// quantity of 2 and a quantity of 10 show 1.23 in the text but a total of
					// 24.68.
					tlviBeistell.SubItems[chKostenGesamt.Index].Text = Beistellung.MengeFix == false ? ((Beistellung.Artikel.EP * Beistellung.Menge) * (kalkAGGrundl.MengeAGSoll / kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit)).ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ : (Beistellung.Artikel.EP * Beistellung.Menge).ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
					// Zuschlag is suffixed with the currency code when ZuschlagEinheit is 0, and
					// with "%" otherwise.
					tlviBeistell.SubItems[chKostenfaktor.Index].Text = Beistellung.Zuschlag.ToString("n2") + (Beistellung.ZuschlagEinheit == 0 ? " " + WKZ : "%");
					tlviMat.Items.Add(tlviBeistell);
				}
			}
		}

		/// <summary>
		/// Formats a rate with at least four decimals and adds one decimal for each further power
		/// of ten its magnitude falls below 0.0001. For example, 0.00002 gets five decimals and
		/// shows as 0.00002. Zero keeps four decimals.
		/// </summary>
		private static String print_currency_value(decimal wert)
		{
			int decimalstellen=4;
			for (decimal cur= new decimal(1,0,0,false,4);wert!=0 && Math.Abs(wert)<cur;cur/=10)
				decimalstellen++;
			return wert.ToString("n"+decimalstellen);
		}

		/// <summary>
		/// Builds the setup or processing description for a resource. When bKalkuliert is false,
		/// the rate and the fixed cost are zeroed first. The raw time value then chooses the
		/// display unit: the time is converted into that unit and the rate is scaled to match.
		/// Setup text shows time × rate; processing text adds × runs + fixed cost.
		/// </summary>
		public static string CreateDescription(WertEinheit taORts, bool rüst, decimal mengeAGSoll, decimal kostenTATS, decimal kostenFix, bool bKalkuliert, string WKZ)
		{
			if (!bKalkuliert)
			{
				kostenTATS = 0;
				kostenFix = 0;
			}

			// The raw value is compared without regard to its unit: above 7199.9 it is converted
			// to unit 13, and the rate is multiplied by 60 and labelled per hour.
			if (Math.Abs(taORts.Wert) > new decimal(71999,0,0,false,1))
			{
				if (rüst)
					return Globalization.Sprachtools.Translate("Kosten TS") + ": " + taORts.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(13)).ToString("n4") + " * " + print_currency_value(kostenTATS*60) + " " + WKZ + "/h";
				else
					return Globalization.Sprachtools.Translate("Kosten TP") + ": " + taORts.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(13)).ToString("n4") + " * " + print_currency_value(kostenTATS*60) + " " + WKZ + "/h * " + mengeAGSoll.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + Globalization.Sprachtools.Translate("Durchläufe") + " + " + kostenFix.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			}
			else if (Math.Abs(taORts.Wert) > new decimal(599,0,0,false,1) || taORts.Wert == 0)
			{
				// Values above 59.9, and exactly zero, are converted to unit 12 with the rate
				// unchanged and labelled per minute. For example, 120 with a rate of 0.5 shows
				// 0.5000 per minute.
				if (rüst)
					return Globalization.Sprachtools.Translate("Kosten TS") + ": " + taORts.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12)).ToString("n4") + " * " + print_currency_value(kostenTATS) + " " + WKZ + "/min";
				else
					return Globalization.Sprachtools.Translate("Kosten TP") + ": " + taORts.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12)).ToString("n4") + " * " + print_currency_value(kostenTATS) + " " + WKZ + "/min * " + mengeAGSoll.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + Globalization.Sprachtools.Translate("Durchläufe") + " + " + kostenFix.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			}
			else
			{
				// Everything else is converted to unit 11 with the rate divided by 60 and labelled
				// per second. For example, a rate of 0.5 becomes 0.008333…, which
				// print_currency_value shows with four decimals as 0.0083.
				if (rüst)
					return Globalization.Sprachtools.Translate("Kosten TS") + ": " + taORts.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11)).ToString("n4") + " * " + print_currency_value(kostenTATS/60) + " " + WKZ + "/s";
				else
					return Globalization.Sprachtools.Translate("Kosten TP") + ": " + taORts.Convert(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11)).ToString("n4") + " * " + print_currency_value(kostenTATS/60) + " " + WKZ + "/s * " + mengeAGSoll.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + Globalization.Sprachtools.Translate("Durchläufe") + " + " + kostenFix.ToString("n" + FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + WKZ;
			}
		}

		#endregion


		#region Vom Komponenten-Designer generierter Code
		
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer setup. The message label starts hidden behind the tree, which fills the
		/// control. The code addresses columns by their position in this array, while DisplayIndex
		/// swaps only where Durchlaufzeit and Stückkosten appear on screen.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.label1 = new System.Windows.Forms.Label();
            this.tlvErgebnis = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationErgebnisTreeView();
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
            this.label1.Text = "Die Kalkulationsdetails können nicht mehr angezeigt werden.\r\nSie beziehen sich auf" +
                " eine ältere Version der Technologie.\r\nDokumentieren Sie Ihre Kalkulationen über" +
                " die Funktion \"Archivieren\"";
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

	}
}
