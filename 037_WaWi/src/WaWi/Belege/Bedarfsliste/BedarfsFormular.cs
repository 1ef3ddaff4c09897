/*
 * Shows the needs list: purchase proposals (Einkaufsvorschlag) loaded by
 * Bestellvorschläge.BestellvorschlägeLaden with the filters on this form, and turns the chosen
 * rows into orders, price requests, price comparisons, deletions or a handover to the production
 * list. A load runs Anzeigen, which calls VerfügteArtikelFinden. That method first files every
 * proposal's order conditions into three dictionaries, then lets CreateListViewItem drop rows by
 * the supplier and order filters and draw the rest through UpdateListViewItem into tempItemsList;
 * Anzeigen then puts the fixed proposals first. Before acting on rows, the actions call
 * Aktualisiere, which reloads one article's proposal and redraws or removes its row. The order and
 * supplier pickers read the dictionaries and lieferantenIDs gathered by the last load, and
 * nochNichtAktualisiert blocks them until a load has run. When autoSuche is set, filter changes
 * reload at once, and typing reloads after the delay of suchTimer.
 */
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FormularModul;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WährungsModul;
using CallaTia;

namespace WaWi.Belege.Bedarfsliste
{
	public partial class BedarfsFormular : ZephirBaseForm4
	{
		/// <summary>
		/// Context menu entry built in the constructor; OnContextMenuAnpassen enables it together
		/// with tsPreisvergleich.
		/// </summary>
		private MenuItem miKatalogartikel;

		private MenuItem miStammartikelBearbeiten;

		/// <summary>
		/// These stay null until the constructor reaches the context menu setup. UpdateButtons runs
		/// earlier than that, which is why it tests miBestellen for null before it touches them.
		/// </summary>
		private MenuItem miBestellen, miBestellenSchranke, miPreisanfrage, miPreisanfrageSchranke;

		private readonly WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung wawiEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

		/// <summary>
		/// Gathers the rows CreateListViewItem builds during one Anzeigen run, and a new list is
		/// made for each run. It is null until the first run, which is why CreateListViewItem adds
		/// to it with ?.
		/// </summary>
		private List<ListViewItem> tempItemsList;

		/// <summary>
		/// Fore color for every cell of a row whose proposal is Ausgegraut; it wins over the grey
		/// used for zero quantities.
		/// </summary>
		private readonly Color colorDelegiert = Color.FromArgb(144, 144, 96);

		/// <summary>
		/// Fore color for rows whose order quantity MengeVK is zero.
		/// </summary>
		private readonly Color colorGrau = SystemColors.InactiveCaptionText;

		/// <summary>
		/// Bearbeiten compares a row's fore color with this value to decide whether to repaint the
		/// row's cells.
		/// </summary>
		private readonly Color colorNichtAktualisiert = Color.Blue;

		private readonly Color colorStandard = SystemColors.ControlText;

		/// <summary>
		/// User setting, saved and restored with the other settings. When true, every filter
		/// handler and the typing timer reload the list; when false, changes wait for a manual
		/// refresh.
		/// </summary>
		private bool autoSuche;

		/// <summary>
		/// When true, the next OnBenutzereingabe keeps the timer's current Interval instead of the
		/// profile delay, and then clears the flag again.
		/// </summary>
		public bool Intervallsetzen;

		/// <summary>
		/// Supplier IDs of every proposal offered to LieferantFilterTest in the last load, recorded
		/// before the supplier filter is checked, so duplicates are possible. buLieferant_Click
		/// turns them into the list of suppliers to pick from.
		/// </summary>
		private readonly List<int> lieferantenIDs = new List<int>();

		/// <summary>
		/// True from construction until the first Anzeigen finishes. While it is set, the order
		/// button refuses to open, and the supplier button offers the global supplier list instead
		/// of the filtered one.
		/// </summary>
		private bool nochNichtAktualisiert = false;

		/// <summary>
		/// Cache of loaded suppliers by ID for the supplier picker. The code treats a null from the
		/// ZDictionary indexer as a missing key, here and in the other dictionaries.
		/// </summary>
		private readonly ZDictionary<int, Lieferant> dictLieferanten = new ZDictionary<int, Lieferant>();

		/// <summary>
		/// PPS order conditions keyed by FaID, filled by Auftragsdatenfüllen; the first condition
		/// seen for each FaID is kept.
		/// </summary>
		private readonly ZDictionary<int, ArtikelBestandsbedingung> dictPPSAufträge = new ZDictionary<int, ArtikelBestandsbedingung>();

		/// <summary>
		/// WaWi order conditions without a FaID, keyed by their BelegID; the first one seen for
		/// each BelegID is kept.
		/// </summary>
		private readonly ZDictionary<int, ArtikelBestandsbedingung> dictWaWiAufträge = new ZDictionary<int, ArtikelBestandsbedingung>();

		/// <summary>
		/// Maps a WaWi document ID to the PPS conditions linked to it, holding at most one entry
		/// per FaID in each list.
		/// </summary>
		private readonly ZDictionary<int, List<ArtikelBestandsbedingung>> dictWaWiPPSAufträge = new ZDictionary<int, List<ArtikelBestandsbedingung>>();

		/// <summary>
		/// Set when at least one PPS licence exists. It decides whether the delegate button and the
		/// filter for delegated articles are offered.
		/// </summary>
		private bool PPSLizenz;

		/// <summary>
		/// Loaded from the user settings; when true, the constructor runs a first load at its very
		/// end.
		/// </summary>
		private bool sucheBeimStart = false;

		/// <summary>
		/// Stored combo index of the evaluation type. The constructor applies it only if it lies
		/// inside the combo's item range.
		/// </summary>
		private int auswertungsart = 0;

		/// <summary>
		/// Decimal places for quantities in purchase units. It starts at 2 and is replaced by
		/// MengenAnzeigeMinNKS from the setup in the constructor.
		/// </summary>
		private int nks = 2;

		/// <summary>
		/// The list form edits no single record of its own, so the base class gets null here.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Points the base class's list view handling (sorting, context menu, printing helpers) at
		/// the needs list.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				return lvBedarf;
			}
		}

		/// <summary>
		/// Builds the form for the given user. All setup runs with isLoading true, so the
		/// SelectedIndexChanged events raised by filling the evaluation combo reach Anzeigen and
		/// return at once. The first real load can only happen at the end, when the user setting
		/// asks for a search at start.
		/// </summary>
		public BedarfsFormular(User User)
			: base(LizenzTyp.Einkauf, "06")
		{
			InitializeComponent();
			if (User.Current != null)
			{
				ActiveControl = tbSuche;
				if (User.Current != null)
				{
					nks = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS;
					PPSLizenz = Lizenzen.GetLicenseCount(LizenzTyp.PPS) > 0;
					tsRefresh.Visible = true;
					tsDrucken.Visible = true;
					isLoading = true;
					InitZephirBaseClass(null, null, false, null);
					user = User;
					lvBedarf.MultiSelect = true;
					// Restores the user's saved sort column for the list before any rows exist.
					lvBedarf.Load_CustomSortColumn(user.Datenbankverbindung, false);
					SetupMenu();
					// The combo is filled with the algorithm values and preset to MinBestand. A
					// valid stored index further down overrides that preset.
					cobAuswertungsart.Items.AddRange(ArtikelBedarfsAlgorithmus.GetValues());
					((ComboBox)cobAuswertungsart).SelectedItem = ArtikelBedarfsAlgorithmus.MinBestand;
					cobAuswertungsart.DropDownStyle = ComboBoxStyle.DropDownList;
					ucArtikelkategorie.KategorienTyp = KategorienTyp.ArtikelKategorien;
					// Runs before the context menu entries exist; see the null guard in
					// UpdateButtons.
					UpdateButtons();
					RegisterListView(lvBedarf);
					// One column type per list column, indexed through each header's Index, so the
					// array follows the designer's column order whatever it is. Both order
					// quantity columns are typed Money, the delivery date column is
					// AlphaNumericWithSorting, and the other columns are Number or AlphaNumeric.
					ZephirColumnTypes[] spaltentypen = new ZephirColumnTypes[lvBedarf.Columns.Count];
					spaltentypen[chArtikelnummer.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chBestand.Index] = ZephirColumnTypes.Number;
					spaltentypen[chBestellmenge.Index] = ZephirColumnTypes.Money;
					spaltentypen[chBestellmengeEK.Index] = ZephirColumnTypes.Money;
					spaltentypen[chBestellt.Index] = ZephirColumnTypes.Number;
					spaltentypen[chInProduktion.Index] = ZephirColumnTypes.Number;
					spaltentypen[chBezeichnung.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chBezeichnung2.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chEKP.Index] = ZephirColumnTypes.Number;
					spaltentypen[chArt.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chGesamtpreis.Index] = ZephirColumnTypes.Number;
					spaltentypen[chLager.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chLetzterEK.Index] = ZephirColumnTypes.Number;
					spaltentypen[chLieferant.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chWährung.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chLieferfrist.Index] = ZephirColumnTypes.AlphaNumericWithSorting;
					spaltentypen[chMax.Index] = ZephirColumnTypes.Number;
					spaltentypen[chNorm.Index] = ZephirColumnTypes.Number;
					spaltentypen[chMin.Index] = ZephirColumnTypes.Number;
					spaltentypen[chVerfügt.Index] = ZephirColumnTypes.Number;
					spaltentypen[chEinheit.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chEinheitEK.Index] = ZephirColumnTypes.AlphaNumeric;
					spaltentypen[chABC.Index] = ZephirColumnTypes.AlphaNumeric;
					lvBedarf.SetColumnTypes(spaltentypen);
					// A stored index of -1 or one past the last item is ignored, leaving
					// MinBestand selected.
					if (auswertungsart >= 0 && auswertungsart < cobAuswertungsart.Items.Count)
					{
						cobAuswertungsart.SelectedIndex = auswertungsart;
					}
					// Without a PPS licence, the checkbox for hiding delegated articles is locked
					// and hidden.
					cbDelegierteAusblenden.Protected = !PPSLizenz;
					((Control)cbDelegierteAusblenden).Visible = PPSLizenz;
					// From here until the first Anzeigen, the order and supplier pickers have no
					// collected data to offer.
					nochNichtAktualisiert = true;
					// A second tooltip provider with its own timings in milliseconds: a tip
					// appears after 1000, stays 6000 and reappears after 500.
					ToolTip toolTip = new ToolTip
					{
						AutoPopDelay = 6000,
						InitialDelay = 1000,
						ReshowDelay = 500,
						IsBalloon = false,
						ShowAlways = true
					};
					toolTip.SetToolTip(cbDirektartikelAnzeigen, Sprachtools.Translate("Direktartikel anzeigen"));
					toolTip.SetToolTip(cbAuchOhneLagerpflege, Sprachtools.Translate("Artikel ohne Lagerführung mit anzeigen"));
					toolTip.SetToolTip(cbProduktionsartikelAnzeigen, Sprachtools.Translate("Produktionsartikel mit anzeigen, wenn nicht an Produktionsliste übergeben"));
					toolTip.SetToolTip(cbLBSAnzeigen, Sprachtools.Translate("Lieferantenbeistellungen anzeigen bei Produktionsartikeln"));
					toolTip.SetToolTip(cbMitAbrufaufträgen, Sprachtools.Translate("Abrufaufträge zum Bedarf zählen"));
					toolTip.SetToolTip(cbMitAbrufbestellungen, Sprachtools.Translate("Abrufbestellungen zu \"bestellt\" zählen"));
					toolTip.SetToolTip(cbNurArtikelBisDatum, Sprachtools.Translate("Filterdatum auswerten"));
					toolTip.SetToolTip(cbDelegierteAusblenden, Sprachtools.Translate("Produktionsartikel nicht anzeigen, wenn der Bedarf durch Produktion gedeckt werden soll"));
					toolTip.SetToolTip(cbMitBestandslimit, Sprachtools.Translate("errechnet Bedarf, wenn Liefertermine von Aufträgen vor Lieferterminen von Bestellungen liegen"));
					toolTip.SetToolTip(cbNurCARtikel, Sprachtools.Translate("Nur C-Artikel anzeigen"));
					// The six list actions are appended between two separators. Their click
					// handlers check the matching toolbar button's Enabled state first, so the
					// menu follows the toolbar's rules.
					miKatalogartikel = new MenuItem(Sprachtools.Translate("Katalogartikel anlegen"), miKatalogartikelAnlegen_Click);
					miStammartikelBearbeiten = new MenuItem(Sprachtools.Translate("Stammartikel bearbeiten"), miStammartikelBearbeiten_Click);
					lvBedarf.contextMenu.MenuItems.Add("-");
					lvBedarf.contextMenu.MenuItems.Add(miBestellen = new MenuItem(Sprachtools.Translate("Bestellen"), miBestellen_Click));
					lvBedarf.contextMenu.MenuItems.Add(miBestellenSchranke = new MenuItem(Sprachtools.Translate("Bestellen mit Bestandslimit"), miBestellenSchranke_Click));
					lvBedarf.contextMenu.MenuItems.Add(miPreisanfrage = new MenuItem(Sprachtools.Translate("Preisanfrage"), miPreisanfrage_Click));
					lvBedarf.contextMenu.MenuItems.Add(miPreisanfrageSchranke = new MenuItem(Sprachtools.Translate("Preisanfrage mit Bestandslimit"), miPreisanfrageSchranke_Click));
					lvBedarf.contextMenu.MenuItems.Add(miKatalogartikel);
					lvBedarf.contextMenu.MenuItems.Add(miStammartikelBearbeiten);
					lvBedarf.contextMenu.MenuItems.Add("-");
					// isLoading must be cleared before the start search, or Anzeigen would return
					// without loading.
					isLoading = false;
					if (sucheBeimStart)
					{
						Anzeigen();
					}
				}
			}
		}

		/// <summary>
		/// Reloads the proposal behind one row and redraws or removes that row; it returns the
		/// current proposal or null when the row was removed. A Fremdleistung row survives only
		/// while its proposal still exists in the database and no document has been made from it.
		/// An article proposal is reloaded with the form's filters, narrowed to this article, its
		/// Lagerbestellung flag and its lagerplanungid, with an empty search text. Proposals with
		/// ArtikelID 0 or below come back unchanged and are not redrawn.
		/// </summary>
		protected Einkaufsvorschlag Aktualisiere(Einkaufsvorschlag EinkaufVorschlag, ListViewItem LVI, bool Warnen, bool BestelltenDirektEntfernen = false)
		{
			if (EinkaufVorschlag.IsFremdleistung)
			{
				if (Einkaufsvorschlag.ExistiertIDinDB(EinkaufVorschlag.ID) && !Einkaufsvorschlag.BelegExistiertIDinDB(EinkaufVorschlag.ID))
				{
					return EinkaufVorschlag;
				}
				lvBedarf.Items.Remove(LVI);
				return null;
			}
			if (EinkaufVorschlag.ArtikelID > 0)
			{
				// The days argument is the gap between the date picker and the database date in
				// whole days, or -1 when the date filter is off; a date ten days ahead gives 10.
				// Where the full load passes the delegated-articles checkbox, this call passes
				// false.
				ICollection vorschläge = new Bestellvorschläge().BestellvorschlägeLaden((ArtikelBedarfsAlgorithmus)((ComboBox)cobAuswertungsart).SelectedItem, cbMitAbrufaufträgen.Checked, cbMitAbrufbestellungen.Checked, true, cbDirektartikelAnzeigen.Checked, cbAuchOhneLagerpflege.Checked, cbProduktionsartikelAnzeigen.Checked, cbLBSAnzeigen.Checked, false, cbMitBestandslimit.Checked, cbNurCARtikel.Checked, ucArtikelkategorie.Kategorie, cbNurArtikelBisDatum.Checked ? dateBenötigtBis.Value.Subtract(dbConn.GetDate()).Days : (-1), EinkaufVorschlag.ArtikelID, EinkaufVorschlag.postyp == PositionsTyp.Lagerbestellung, EinkaufVorschlag.lagerplanungid, "", cbLagersplitten.Checked);
				// An empty result means the demand is covered now, so the row goes; the warning
				// names the article when one is loaded.
				if (vorschläge.Count == 0)
				{
					lvBedarf.Items.Remove(LVI);
					string artikelAngabe = "";
					if (EinkaufVorschlag.Artikel != null)
					{
						artikelAngabe = Sprachtools.Translate(" Artikel: ") + EinkaufVorschlag.Artikel.Artikelnummer + " - " + EinkaufVorschlag.Artikel.Bezeichnung;
					}
					if (Warnen)
					{
						MessageBox.Show(this, Sprachtools.Translate("Der Bedarf wurde zwischenzeitlich gedeckt. Es ist nicht nötig, diesen Artikel zu bestellen."), Sprachtools.Translate("Datensatzaktualisierung") + artikelAngabe, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					return null;
				}
				// Takes the first loaded proposal of the same article. If none matches, the row
				// keeps its old proposal but is still redrawn below.
				foreach (Einkaufsvorschlag geladenerVorschlag in vorschläge)
				{
					if (EinkaufVorschlag.ArtikelID != geladenerVorschlag.ArtikelID)
					{
						continue;
					}
					// With splitting by store, the store must also match: both empty match, both
					// set need the same ID, and one empty with one set is no match.
					if (cbLagersplitten.Checked)
					{
						if (geladenerVorschlag.Lager == null && EinkaufVorschlag.Lager != null)
						{
							continue;
						}
						if (geladenerVorschlag.Lager != null && EinkaufVorschlag.Lager == null)
						{
							continue;
						}
						if (geladenerVorschlag.Lager != null && EinkaufVorschlag.Lager != null && geladenerVorschlag.Lager.ID != EinkaufVorschlag.Lager.ID)
						{
							continue;
						}
					}
					// The fresh proposal replaces both the local variable and the row's Tag, so
					// later reads of the row see the reloaded data.
					EinkaufVorschlag = geladenerVorschlag;
					LVI.Tag = geladenerVorschlag;
					break;
				}
				UpdateListViewItem(LVI, EinkaufVorschlag);
			}
			return EinkaufVorschlag;
		}

		/// <summary>
		/// Rebuilds the whole list from the database unless the form is still loading. The progress
		/// bar closes even when the load throws; in that case the exception leaves before the list
		/// is emptied, so the old rows remain.
		/// </summary>
		private void Anzeigen()
		{
			if (isLoading)
			{
				return;
			}
			tempItemsList = new List<ListViewItem>();
			ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Die Bedarfsliste wird geladen..."));
			try
			{
				VerfügteArtikelFinden();
			}
			finally
			{
				ProgressDialogAsync.DisposeProgressbar();
			}
			lvBedarf.Empty();
			List<ListViewItem> permanenteItems = new List<ListViewItem>();
			List<ListViewItem> übrigeItems = new List<ListViewItem>();
			// Fixed (Permanent) proposals go to the top. The other rows are first sorted on their
			// own and read back in that order, then the list is emptied, the fixed rows are added
			// and sorted, and the sorted rest is appended. Example: fixed F2, F1 and normal B, A
			// end up as F1, F2, A, B.
			foreach (ListViewItem tempItem in tempItemsList)
			{
				if (tempItem.Tag is Einkaufsvorschlag einkaufsvorschlag && einkaufsvorschlag.Permanent)
				{
					permanenteItems.Add(tempItem);
				}
				else
				{
					übrigeItems.Add(tempItem);
				}
			}
			lvBedarf.Items.AddRange(übrigeItems.ToArray());
			lvBedarf.SortBy();
			übrigeItems = new List<ListViewItem>();
			foreach (ListViewItem item in lvBedarf.Items)
			{
				übrigeItems.Add(item);
			}
			lvBedarf.Empty();
			lvBedarf.Items.AddRange(permanenteItems.ToArray());
			lvBedarf.SortBy();
			lvBedarf.Items.AddRange(übrigeItems.ToArray());
			UpdateGesamtWert();
			UpdatePositionenLabel();
			UpdateButtons();
			// Only a completed load unlocks the order and supplier pickers.
			nochNichtAktualisiert = false;
		}

		/// <summary>
		/// Files each order condition of one proposal into the picker dictionaries. A condition
		/// with a FaID and linked WaWi documents goes into the PPS dictionary and into each linked
		/// document's list in dictWaWiPPSAufträge. A condition with a FaID but no links goes only
		/// into the PPS dictionary, and one with only a BelegID goes into the WaWi dictionary.
		/// Conditions with neither ID are not filed.
		/// </summary>
		private void Auftragsdatenfüllen(Einkaufsvorschlag EinkaufVorschlag)
		{
			foreach (ArtikelBestandsbedingung auftrag in EinkaufVorschlag.Aufträge)
			{
				int artikelbestandsbedingungBelegID = auftrag.BelegIDcached();
				int artikelbestandsbedingungFAID = auftrag.FaID;
				if (artikelbestandsbedingungFAID > 0 && auftrag.WaWiBelegDaten.Count > 0)
				{
					if (dictPPSAufträge[artikelbestandsbedingungFAID] == null)
					{
						dictPPSAufträge.Add(artikelbestandsbedingungFAID, auftrag);
					}
					// Each tuple stands for a linked WaWi document: Item1 is its ID, Item2 the
					// order number and Item3 the customer name used for the labels below.
					foreach (Tuple<int, string, string, bool> waWiBelegDaten in auftrag.WaWiBelegDaten)
					{
						int waWiBelegID = Convert.ToInt32(waWiBelegDaten.Item1);
						List<ArtikelBestandsbedingung> ppsAufträge = dictWaWiPPSAufträge[waWiBelegID];
						// The first condition for a document creates its list. The condition is
						// labelled with "AU " and the document number and with the customer name
						// before it is added.
						if (ppsAufträge == null)
						{
							ppsAufträge = new List<ArtikelBestandsbedingung>();
							auftrag.Kundenauftragsnummer = "AU " + waWiBelegDaten.Item2;
							auftrag.Kundenbezeichnung = waWiBelegDaten.Item3;
							ppsAufträge.Add(auftrag);
							dictWaWiPPSAufträge.Add(waWiBelegID, ppsAufträge);
							continue;
						}
						// A later condition joins an existing list only if no entry in it has the
						// same FaID, and it gets the same labels first.
						bool vorhanden = false;
						for (int i = 0; i < ppsAufträge.Count; i++)
						{
							ArtikelBestandsbedingung eingetragenerAuftrag = ppsAufträge[i];
							if (auftrag.FaID == eingetragenerAuftrag.FaID)
							{
								vorhanden = true;
							}
						}
						if (!vorhanden)
						{
							auftrag.Kundenauftragsnummer = "AU " + waWiBelegDaten.Item2;
							auftrag.Kundenbezeichnung = waWiBelegDaten.Item3;
							ppsAufträge.Add(auftrag);
						}
					}
				}
				else if (artikelbestandsbedingungFAID > 0)
				{
					if (dictPPSAufträge[artikelbestandsbedingungFAID] == null)
					{
						dictPPSAufträge.Add(artikelbestandsbedingungFAID, auftrag);
					}
				}
				else if (artikelbestandsbedingungBelegID > 0 && dictWaWiAufträge[artikelbestandsbedingungBelegID] == null)
				{
					dictWaWiAufträge.Add(artikelbestandsbedingungBelegID, auftrag);
				}
			}
		}

		/// <summary>
		/// Decides whether a proposal passes the order filter. Without a chosen order list in
		/// tbAuftrag.Tag, everything passes. Otherwise the proposal passes as soon as one of its
		/// conditions matches one chosen condition, and an empty chosen list or a proposal without
		/// conditions does not pass. The kind of match is set by the first chosen entry.
		/// </summary>
		private bool AuftragFilterTest(Einkaufsvorschlag EinkaufVorschlag)
		{
			if (!(tbAuftrag.Tag is List<ArtikelBestandsbedingung> gewählteAufträge))
			{
				return true;
			}
			foreach (ArtikelBestandsbedingung artikelBestandsbedingungNeu in EinkaufVorschlag.Aufträge)
			{
				for (int i = 0; i < gewählteAufträge.Count; i++)
				{
					ArtikelBestandsbedingung gewählterAuftrag = gewählteAufträge[i];
					if (gewählteAufträge[0].BelegID > 0 || gewählteAufträge[0].FaID > 0)
					{
						// When the first chosen entry has a FaID, only equal cached FaIDs count as
						// a match.
						if (gewählteAufträge[0].FaID > 0)
						{
							if (artikelBestandsbedingungNeu.FAIDcached() != 0 && gewählterAuftrag.FAIDcached() == artikelBestandsbedingungNeu.FAIDcached())
							{
								return true;
							}
							continue;
						}
						// When the first chosen entry has only a BelegID, the document IDs must be
						// equal and the proposal's condition must have no FaID.
						if (artikelBestandsbedingungNeu.BelegIDcached() != 0 && gewählterAuftrag.BelegIDcached() == artikelBestandsbedingungNeu.BelegIDcached() && artikelBestandsbedingungNeu.FaID == 0)
						{
							return true;
						}
						continue;
					}
					// When the first chosen entry has neither ID, an equal non-zero BelegID or
					// FaID matches, and so does a linked document of the chosen condition whose
					// flag Item4 is still true.
					if (artikelBestandsbedingungNeu.BelegIDcached() != 0 && gewählterAuftrag.BelegIDcached() == artikelBestandsbedingungNeu.BelegIDcached())
					{
						return true;
					}
					if (artikelBestandsbedingungNeu.FAIDcached() != 0 && gewählterAuftrag.FAIDcached() == artikelBestandsbedingungNeu.FAIDcached())
					{
						return true;
					}
					if (artikelBestandsbedingungNeu.BelegIDcached() == 0 || gewählterAuftrag.FAIDcached() == 0)
					{
						continue;
					}
					foreach (Tuple<int, string, string, bool> belegDaten in gewählterAuftrag.WaWiBelegDaten)
					{
						if (belegDaten.Item4 && belegDaten.Item1 == artikelBestandsbedingungNeu.BelegIDcached())
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Narrows the linked-document match of the order filter to the first chosen document. For
		/// every chosen entry after the first, each linked tuple whose ID differs from the first
		/// entry's BelegID is replaced by a copy with Item4 false. Tuples cannot be changed, so the
		/// list slot is overwritten. Nothing here sets a flag back to true, and it must run before
		/// rows are filtered.
		/// </summary>
		private void Auftragsfiltervorbereiten()
		{
			if (tbAuftrag.Tag is List<ArtikelBestandsbedingung> gewählteAufträge && gewählteAufträge?.Count > 0)
			{
				int belegID = gewählteAufträge[0].BelegID;
				for (int i = 1; i < gewählteAufträge.Count; i++)
				{
					ArtikelBestandsbedingung gewählterAuftrag = gewählteAufträge[i];
					for (int j = 0; j < gewählterAuftrag.WaWiBelegDaten.Count; j++)
					{
						Tuple<int, string, string, bool> belegDaten = gewählterAuftrag.WaWiBelegDaten[j];
						if (belegID != belegDaten.Item1)
						{
							gewählterAuftrag.WaWiBelegDaten[j] = new Tuple<int, string, string, bool>(belegDaten.Item1, belegDaten.Item2, belegDaten.Item3, false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens the selected row's proposal for editing after refreshing it; when the refresh
		/// removes the row, nothing more happens. On OK the proposal is saved and the row and total
		/// are redrawn. If saving fails, a Fremdleistung is treated as deleted elsewhere and its
		/// row removed, while any other error is only reported.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (lvBedarf.SelectedItems[0] == null)
			{
				return;
			}
			ListViewItem lvi = lvBedarf.SelectedItems[0];
			Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)lvi.Tag;
			einkaufsvorschlag = Aktualisiere(einkaufsvorschlag, lvi, Warnen: true);
			if (einkaufsvorschlag != null)
			{
				// The row's quantity sub-item holds the raw MengeVK as a decimal Tag, set by
				// UpdateListViewItem.
				bool mengeNull = lvi.SubItems[chBestellmenge.Index].Tag != null && (decimal)lvi.SubItems[chBestellmenge.Index].Tag == 0m;
				// A row painted in the not-yet-refreshed color gets its cells repainted grey for a
				// zero quantity and in the standard color otherwise.
				if (lvi.ForeColor == colorNichtAktualisiert)
				{
					lvi.UseItemStyleForSubItems = false;
					foreach (ListViewItem.ListViewSubItem subItem in lvi.SubItems)
					{
						subItem.ForeColor = (!mengeNull) ? colorStandard : colorGrau;
					}
				}
				using (BestellvorschlagDialog bestellvorschlagDialog = new BestellvorschlagDialog(einkaufsvorschlag))
				{
					if (bestellvorschlagDialog.ShowDialog(this) == DialogResult.OK)
					{
						try
						{
							einkaufsvorschlag.Save();
							lvi.Tag = einkaufsvorschlag;
							UpdateListViewItem(lvi, einkaufsvorschlag);
							UpdateGesamtWert();
						}
						catch (Exception ex)
						{
							if (!einkaufsvorschlag.IsFremdleistung)
							{
								ZephirEvents.Notification(ex.Message);
							}
							else
							{
								FremdleistungGelöschtMeldung(lvi, einkaufsvorschlag, Sprachtools.Translate("Eintrag bearbeiten"));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns the selected rows into documents of the given type, grouped by supplier. Each row
		/// is refreshed first; rows whose demand is gone are removed by that refresh. For an order,
		/// a warning about articles already handled in the production list needs a Yes before
		/// anything is made. The selection is then read again, rows with zero quantity or without a
		/// supplier are left out, and after the documents exist each used row is refreshed without
		/// warnings.
		/// </summary>
		private void BelegErzeugen(BelegTyp BelegTyp, bool MitNullSchranke)
		{
			ListViewItem[] markierteItems = new ListViewItem[lvBedarf.SelectedItems.Count];
			bool ausgegraut = false;
			// The loop runs from the last selected row to the first, because a refresh can remove
			// a row and shift the rows after it in the selection. The Ausgegraut flag is read
			// before the refresh replaces the proposal.
			for (int i = lvBedarf.SelectedItems.Count - 1; i >= 0; i--)
			{
				markierteItems[i] = lvBedarf.SelectedItems[i];
				Einkaufsvorschlag vorschlag = (Einkaufsvorschlag)markierteItems[i].Tag;
				if (vorschlag.Ausgegraut)
				{
					ausgegraut = true;
				}
				Aktualisiere(vorschlag, markierteItems[i], Warnen: true);
			}
			if (ausgegraut && BelegTyp == BelegTyp.Bestellung)
			{
				string hinweis = ((markierteItems.Length > 1) ? Sprachtools.Translate("Mindestens ein ausgewählter Artikel wird bereits in der Produktionsliste verwaltet.") : Sprachtools.Translate("Der Produktionsartikel wird bereits in der Produktionsliste verwaltet."));
				if (MessageBox.Show(this, hinweis + "\r\n" + Sprachtools.Translate("Soll er dennoch bestellt werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				{
					return;
				}
			}
			// The selection is copied again, because rows removed by the refresh above are no
			// longer in it.
			markierteItems = new ListViewItem[lvBedarf.SelectedItems.Count];
			lvBedarf.SelectedItems.CopyTo(markierteItems, 0);
			ZDictionary<int, List<Einkaufsvorschlag>> vorschlägeJeLieferant = new ZDictionary<int, List<Einkaufsvorschlag>>();
			List<ListViewItem> übernommeneItems = new List<ListViewItem>();
			bool alleÜberspringen = false;
			foreach (ListViewItem lvi in markierteItems)
			{
				Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)lvi.Tag;
				// With the limit option, a quantity below the value of
				// BestellMengenVorschlagBerechnen(true, true) is replaced by MengeVKMitSchranke.
				if (MitNullSchranke && einkaufsvorschlag.MengeVK < einkaufsvorschlag.BestellMengenVorschlagBerechnen(true, true))
				{
					einkaufsvorschlag.MengeVK = einkaufsvorschlag.MengeVKMitSchranke;
				}
				if (einkaufsvorschlag.MengeVK == 0m)
				{
					continue;
				}
				// For a row without a supplier the user is asked; only Yes opens the supplier
				// list. A proposal whose article number is "*" counts as having no article and is
				// named by Bez1; when an article cannot be loaded, no question is asked and the
				// row is left out.
				if (einkaufsvorschlag.Lieferant == null && !alleÜberspringen)
				{
					bool ohneArtikel = einkaufsvorschlag.Artikelnummer == "*";
					WaWi.Artikel.Artikelstamm.Artikel artikel = null;
					if (!ohneArtikel)
					{
						artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(einkaufsvorschlag.ArtikelID);
					}
					if (artikel != null || ohneArtikel)
					{
						using (ZephirNichtMehrAnzeigenDlg zephirNichtMehrAnzeigenDlg = new ZephirNichtMehrAnzeigenDlg(showCheckbox: false, Sprachtools.Translate("Artikel '{0}' wurde kein Lieferant zugeordnet.", new object[1] { (!ohneArtikel) ? (artikel.Nummer + " - " + artikel.Bezeichnung) : einkaufsvorschlag.Bez1 }) + "\r\n" + Sprachtools.Translate("Soll jetzt ein Lieferant ausgewählt werden? Artikel ohne Lieferant werden nicht übernommen."), Sprachtools.Translate("Bedarfsliste"), MessageBoxButtons.YesNoCancel))
						{
							zephirNichtMehrAnzeigenDlg.CheckBoxVisible = false;
							zephirNichtMehrAnzeigenDlg.SetButtonCaption(DialogResult.Cancel, Sprachtools.Translate("alle überspringen"));
							zephirNichtMehrAnzeigenDlg.ShowDialog(this);
							if (((Form)zephirNichtMehrAnzeigenDlg).DialogResult == DialogResult.Yes)
							{
								using (LieferantenFormular lieferantenFormular = new LieferantenFormular(LieferantenTyp.Lieferant, true, ""))
								{
									if (lieferantenFormular.ShowDialog(this) == DialogResult.OK)
									{
										einkaufsvorschlag.Lieferant = lieferantenFormular.AusgewählterLieferant;
									}
									else
									{
										ZephirEvents.Notification(Sprachtools.Translate("Der Artikel wird nicht übernommen, da ihm kein Lieferant zugeordnet wurde."));
									}
								}
							}
						}
					}
				}
				if (einkaufsvorschlag.Lieferant == null)
				{
					continue;
				}
				// Proposals are collected per supplier ID. Example: rows a and b of supplier 7 and
				// row c of supplier 9 give {7: [a, b], 9: [c]}.
				List<Einkaufsvorschlag> vorschläge = vorschlägeJeLieferant[einkaufsvorschlag.Lieferant.ID];
				if (vorschläge == null)
				{
					vorschläge = new List<Einkaufsvorschlag>();
					vorschlägeJeLieferant[einkaufsvorschlag.Lieferant.ID] = vorschläge;
				}
				vorschläge.Add(einkaufsvorschlag);
				übernommeneItems.Add(lvi);
			}
			if (vorschlägeJeLieferant.Count > 0)
			{
				// The checkbox decides whether the new documents are linked to the order.
				EinkaufslisteBelegFactory.BelegErzeugen(this, vorschlägeJeLieferant, BelegTyp, cbBestellungAuftrag.Checked);
			}
			foreach (ListViewItem übernommenesItem in übernommeneItems)
			{
				if (!(übernommenesItem.Tag is Einkaufsvorschlag übernommenerVorschlag))
				{
					continue;
				}
				Aktualisiere(übernommenerVorschlag, übernommenesItem, Warnen: false, BestelltenDirektEntfernen: true);
			}
		}

		/// <summary>
		/// Restores the filter settings, stored per form type under the given keys. The delegated
		/// filter can only be on with a PPS licence. The last three settings fall back to the
		/// checkbox's current state, so designer defaults such as splitting by store stay when
		/// nothing is stored.
		/// </summary>
		protected override void BenutzereinstellungenLaden()
		{
			base.BenutzereinstellungenLaden();
			cbDirektartikelAnzeigen.Checked = User.Current.GetBoolValue(GetType(), "direktartikelanzeigen", true);
			cbMitBestandslimit.Checked = User.Current.GetBoolValue(GetType(), "cbMitBestandslimit", false);
			((CheckBox)cbDelegierteAusblenden).Checked = Lizenzen.GetLicenseCount(LizenzTyp.PPS) > 0 && User.Current.GetBoolValue(GetType(), "delegierteProduktionsartikelAusblenden", true);
			sucheBeimStart = User.Current.GetBoolValue(GetType(), "beimStartBedarfSuchen", false);
			autoSuche = User.Current.GetBoolValue(GetType(), "autoBedarfSuchen", false);
			cbMitAbrufaufträgen.Checked = User.Current.GetBoolValue(GetType(), "cbMitAbrufaufträgen", false);
			cbMitAbrufbestellungen.Checked = User.Current.GetBoolValue(GetType(), "cbMitAbrufbestellungen", false);
			cbProduktionsartikelAnzeigen.Checked = User.Current.GetBoolValue(GetType(), "ProduktionsartikelAnzeigen", false);
			cbLBSAnzeigen.Checked = User.Current.GetBoolValue(GetType(), "LBAnzeigen", false);
			cbBestellungAuftrag.Checked = User.Current.GetBoolValue(GetType(), "BestellungAuftrag", true);
			cbAuchOhneLagerpflege.Checked = User.Current.GetBoolValue(GetType(), "artikelohnelageranzeigen", true);
			auswertungsart = User.Current.GetIntValue(GetType(), "Auswertungsart", 0);
			// The date is stored as days from today. A stored 14 gives the database date plus 14
			// days, and a negative stored value is raised to today by the check below.
			dateBenötigtBis.Value = Util.AddDays(dbConn.GetDate(), User.Current.GetIntValue(GetType(), "AnzahlTageVorVorlaufAnzeigen", 0));
			if (dateBenötigtBis.Value < dbConn.GetDate())
			{
				dateBenötigtBis.Value = dbConn.GetDate();
			}
			cbNurArtikelBisDatum.Checked = User.Current.GetBoolValue(GetType(), "bTageVorVorlaufAnzeigen", cbNurArtikelBisDatum.Checked);
			cbNurCARtikel.Checked = User.Current.GetBoolValue(GetType(), "cbNurCARtikel", cbNurCARtikel.Checked);
			cbLagersplitten.Checked = User.Current.GetBoolValue(GetType(), "cbLagersplitten", cbLagersplitten.Checked);
		}

		/// <summary>
		/// Stores the filter settings under the same keys that BenutzereinstellungenLaden reads; a
		/// key that differs between the two loses its value. The date is stored as whole days from
		/// the database date, so a date ten days ahead is stored as 10.
		/// </summary>
		protected override void BenutzereinstellungenSpeichern()
		{
			base.BenutzereinstellungenSpeichern();
			User.Current.SetIntValue(GetType(), "Auswertungsart", cobAuswertungsart.SelectedIndex);
			User.Current.SetIntValue(GetType(), "AnzahlTageVorVorlaufAnzeigen", dateBenötigtBis.Value.Subtract(dbConn.GetDate()).Days);
			User.Current.SetBoolValue(GetType(), "direktartikelanzeigen", cbDirektartikelAnzeigen.Checked);
			User.Current.SetBoolValue(GetType(), "delegierteProduktionsartikelAusblenden", cbDelegierteAusblenden.Checked);
			User.Current.SetBoolValue(GetType(), "beimStartBedarfSuchen", sucheBeimStart);
			User.Current.SetBoolValue(GetType(), "autoBedarfSuchen", autoSuche);
			User.Current.SetBoolValue(GetType(), "ProduktionsartikelAnzeigen", cbProduktionsartikelAnzeigen.Checked);
			User.Current.SetBoolValue(GetType(), "LBAnzeigen", cbLBSAnzeigen.Checked);
			User.Current.SetBoolValue(GetType(), "BestellungAuftrag", cbBestellungAuftrag.Checked);
			User.Current.SetBoolValue(GetType(), "artikelohnelageranzeigen", cbAuchOhneLagerpflege.Checked);
			User.Current.SetBoolValue(GetType(), "bTageVorVorlaufAnzeigen", cbNurArtikelBisDatum.Checked);
			User.Current.SetBoolValue(GetType(), "cbMitBestandslimit", cbMitBestandslimit.Checked);
			User.Current.SetBoolValue(GetType(), "cbNurCARtikel", cbNurCARtikel.Checked);
			User.Current.SetBoolValue(GetType(), "cbMitAbrufaufträgen", cbMitAbrufaufträgen.Checked);
			User.Current.SetBoolValue(GetType(), "cbMitAbrufbestellungen", cbMitAbrufbestellungen.Checked);
			User.Current.SetBoolValue(GetType(), "cbLagersplitten", cbLagersplitten.Checked);
		}

		/// <summary>
		/// Before ordering, the supplier column text of the first selected row is compared with the
		/// company names the query returns for rows flagged with an order block. An exact match
		/// stops the order with a message. A failing query is shown but does not stop the order.
		/// </summary>
		private void Bestellen(bool mitNullSchranke)
		{
			// Bestellen stores a Bestellung: only with the mask's right to make new documents
			if (!PermSet.New)
			{
				return;
			}
			string gesperrterLieferant = "";
			bool bestellsperre = false;
			if (lvBedarf.SelectedItems.Count > 0)
			{
				try
				{
					string lieferantenname = lvBedarf.SelectedItems[0].SubItems[chLieferant.Index].Text;
					gesperrterLieferant = lieferantenname;
					DataReaderEx gesperrteLieferanten = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aFirm1 FROM kunden WHERE bAuftragssperre=1 AND eTyp=2", Array.Empty<Parameter>());
					while (gesperrteLieferanten.Read())
					{
						string firma = gesperrteLieferanten.GetString("aFirm1");
						if (lieferantenname == firma)
						{
							bestellsperre = true;
							break;
						}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message);
				}
			}
			if (bestellsperre)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Lieferant {0} hat eine Bestellsperre.", new object[1] { gesperrterLieferant }));
				return;
			}
			// The currency cache is on only while the documents are made; the finally block
			// switches it off even when creating fails.
			Währung.CacheDataFromDB_Währung = true;
			try
			{
				BelegErzeugen(BelegTyp.Bestellung, mitNullSchranke);
			}
			finally
			{
				Währung.CacheDataFromDB_Währung = false;
			}
		}

		/// <summary>
		/// Returns null when the supplier or order filter drops the proposal. Otherwise it builds a
		/// row with one empty cell per column, draws it and hands it to the current load's list.
		/// Neu adds the returned row to the list view itself.
		/// </summary>
		private ListViewItem CreateListViewItem(Einkaufsvorschlag EinkaufVorschlag)
		{
			// The supplier test runs first because it also records the proposal's supplier ID.
			// That way the supplier picker lists suppliers of every proposal a load offered, and
			// the order test does not run for proposals the supplier test has already dropped.
			if (!LieferantFilterTest(EinkaufVorschlag) || !AuftragFilterTest(EinkaufVorschlag))
			{
				return null;
			}
			ListViewItem lvi = new ListViewItem(new string[lvBedarf.Columns.Count]);
			lvi.Tag = EinkaufVorschlag;
			UpdateListViewItem(lvi, EinkaufVorschlag);
			tempItemsList?.Add(lvi);
			return lvi;
		}

		/// <summary>
		/// Hands exactly one selected production article over between needs list and production
		/// list. Every selected row is refreshed first, last to first, because refreshing can
		/// remove rows. Rows that are not production articles are ignored, and a second production
		/// article stops with a message. After the dialog, Ausgegraut follows the article's
		/// assignment: 1 means true, 2 uses the PPS setup for production articles, and any other
		/// value means false.
		/// </summary>
		private void Delegieren()
		{
			ListViewItem[] markierteItems = new ListViewItem[lvBedarf.SelectedItems.Count];
			for (int i = lvBedarf.SelectedItems.Count - 1; i >= 0; i--)
			{
				markierteItems[i] = lvBedarf.SelectedItems[i];
				Einkaufsvorschlag vorschlag = (Einkaufsvorschlag)markierteItems[i].Tag;
				Aktualisiere(vorschlag, markierteItems[i], Warnen: true);
			}
			ListViewItem produktionsartikelItem = null;
			foreach (ListViewItem markiertesItem in lvBedarf.SelectedItems)
			{
				if (((Einkaufsvorschlag)markiertesItem.Tag).Artikel != null && ((Einkaufsvorschlag)markiertesItem.Tag).Artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel)
				{
					if (produktionsartikelItem == null)
					{
						produktionsartikelItem = markiertesItem;
						continue;
					}
					MessageBox.Show(this, Sprachtools.Translate("Es darf nur ein Produktionsartikel ausgewählt werden."), Sprachtools.Translate("Bedarfsliste"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			if (produktionsartikelItem == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Es wurde kein Produktionsartikel ausgewählt."), Sprachtools.Translate("Bedarfsliste"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)produktionsartikelItem.Tag;
			using (ArtikelModul.ProduktionsartikelDelegierenDialog produktionsartikelDelegierenDialog = new ArtikelModul.ProduktionsartikelDelegierenDialog(einkaufsvorschlag.Artikel, false))
			{
				// The dialog is only shown when its DialogResult is not already Cancel right after
				// construction.
				if (((Form)produktionsartikelDelegierenDialog).DialogResult != DialogResult.Cancel && produktionsartikelDelegierenDialog.ShowDialog(this) == DialogResult.OK)
				{
					int zuordnung = einkaufsvorschlag.Artikel.GetZuordnung();
					einkaufsvorschlag.Ausgegraut = ((zuordnung == 2) ? WaWi.Artikel.Artikelstamm.Artikel.PPSEinrichtungProduktionsartikelInProduktionsliste() : (zuordnung == 1));
					Aktualisiere(einkaufsvorschlag, produktionsartikelItem, Warnen: false);
				}
			}
		}

		/// <summary>
		/// Prints every row of the list, not just the selection, through a one-table DataSet sorted
		/// by article number and shown in a preview window. Each row can name up to three supplier
		/// offers. Only ApplicationException is caught and reported; other errors leave the method.
		/// </summary>
		protected override void Drucken()
		{
			try
			{
				DataSet dataSet = new DataSet("Bedarfsliste");
				DataTable table = new DataTable();
				dataSet.Tables.Add(table);
				DataColumn colArtikelnummer = table.Columns.Add("Artikelnummer", typeof(string));
				DataColumn colArtikelbezeichnung = table.Columns.Add("Artikelbezeichnung", typeof(string));
				DataColumn colBestand = table.Columns.Add("Bestand", typeof(decimal));
				DataColumn colBestellt = table.Columns.Add("Bestellt", typeof(decimal));
				DataColumn colVerfuegt = table.Columns.Add("Verfuegt", typeof(decimal));
				DataColumn colBestellmenge = table.Columns.Add("Bestellmenge", typeof(decimal));
				DataColumn colLieferfrist = table.Columns.Add("Lieferfrist", typeof(DateTime));
				DataColumn colLieferant1 = table.Columns.Add("Lieferant1", typeof(string));
				DataColumn colPreis1 = table.Columns.Add("Preis1", typeof(decimal));
				DataColumn colBestellnummer1 = table.Columns.Add("Bestellnummer1", typeof(string));
				DataColumn colLieferant2 = table.Columns.Add("Lieferant2", typeof(string));
				DataColumn colPreis2 = table.Columns.Add("Preis2", typeof(decimal));
				DataColumn colBestellnummer2 = table.Columns.Add("Bestellnummer2", typeof(string));
				DataColumn colLieferant3 = table.Columns.Add("Lieferant3", typeof(string));
				DataColumn colPreis3 = table.Columns.Add("Preis3", typeof(decimal));
				DataColumn colBestellnummer3 = table.Columns.Add("Bestellnummer3", typeof(string));
				foreach (ListViewItem item in lvBedarf.Items)
				{
					Einkaufsvorschlag vorschlag = (Einkaufsvorschlag)item.Tag;
					DataRow row = table.NewRow();
					row[colArtikelnummer] = vorschlag.Artikelnummer;
					row[colArtikelbezeichnung] = vorschlag.Bez1;
					row[colBestand] = vorschlag.Bestand;
					row[colBestellt] = vorschlag.Bestellt;
					row[colVerfuegt] = vorschlag.Verfügt;
					row[colBestellmenge] = vorschlag.MengeVK;
					row[colLieferfrist] = ((vorschlag.Lieferfrist != null) ? vorschlag.Lieferfrist.Date : DBNull.Value);
					// Counts the proposal's own supplier and supplier article. Only when both
					// exist does the count stay at 2, so catalogue offers start in slot 2 and slot
					// 1 keeps the proposal's supplier. Otherwise slot 1 is overwritten by the
					// first usable catalogue offer.
					int lieferantenNummer = 0;
					row[colPreis1] = vorschlag.EKP;
					if (vorschlag.Lieferant != null)
					{
						row[colLieferant1] = vorschlag.Lieferant.Firmenname;
						lieferantenNummer++;
					}
					if (vorschlag.Lieferantenartikel != null)
					{
						row[colBestellnummer1] = vorschlag.Lieferantenartikel.Bestellnummer;
						lieferantenNummer++;
					}
					if (lieferantenNummer != 2)
					{
						lieferantenNummer = 1;
					}
					if (vorschlag.Artikel != null)
					{
						Lieferantenkatalog[] katalogartikel = Lieferantenkatalog.KatalogartikelFürArtikelLaden(vorschlag.Artikel.ID);
						if (katalogartikel != null)
						{
							foreach (Lieferantenkatalog katalogeintrag in katalogartikel)
							{
								// A catalogue offer is usable when its minimum order quantity
								// times its factor does not exceed MengeVK and its price has no
								// end date or is still valid. Example: with MengeVK 100, an offer
								// with minimum 50 and factor 1 is used, while one with minimum 200
								// is skipped; the third usable offer ends the search.
								if (katalogeintrag != null && katalogeintrag.MinBestellmenge * katalogeintrag.FaktorEkZuLagerZurBerechnung <= vorschlag.MengeVK && (katalogeintrag.PreisGültigBis == null || katalogeintrag.PreisGültigBis >= DateTime.Now))
								{
									if (lieferantenNummer == 1)
									{
										row[colBestellnummer1] = katalogeintrag.Bestellnummer;
										row[colLieferant1] = katalogeintrag.Lieferant.Firmenname;
										row[colPreis1] = katalogeintrag.Listenpreis;
									}
									else if (lieferantenNummer == 2)
									{
										row[colBestellnummer2] = katalogeintrag.Bestellnummer;
										row[colLieferant2] = katalogeintrag.Lieferant.Firmenname;
										row[colPreis2] = katalogeintrag.Listenpreis;
									}
									else if (lieferantenNummer == 3)
									{
										row[colBestellnummer3] = katalogeintrag.Bestellnummer;
										row[colLieferant3] = katalogeintrag.Lieferant.Firmenname;
										row[colPreis3] = katalogeintrag.Listenpreis;
										break;
									}
									lieferantenNummer++;
								}
							}
						}
					}
					table.Rows.Add(row);
				}
				DataView view = table.DefaultView;
				view.Sort = "Artikelnummer ASC";
				// The DataView sort is turned into a new table named like the DataSet, which
				// replaces the unsorted table as table 0.
				DataTable sortierteTabelle = view.ToTable("Bedarfsliste");
				dataSet.Tables.RemoveAt(0);
				dataSet.Tables.Add(sortierteTabelle);
				MdiHelper.AddChild(new PreviewForm(User.Current, (int)ModulNummer.WaWiBelegeModul, (int)Formular.Maske.Einkaufsliste, (int)Formular.SubMaske.BedarfEinkaufsliste, 0, null, dataSet), this);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Passes the first selected proposal to the production module's order creation dialog
		/// through a static call by name into the PPS library; with no selection it does nothing.
		/// </summary>
		private void FertigungsauftragErstellungsDialogAnzeigen()
		{
			if (lvBedarf.SelectedItems.Count != 0)
			{
				Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)lvBedarf.SelectedItems[0].Tag;
				ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Fertigungsaufträge.Produktionsvorschläge.FertigungsauftragErstellung", "FertigungsauftragErstellungsDialogAnzeigen", new object[1] { einkaufsvorschlag });
			}
		}

		/// <summary>
		/// Shows the deleted-Fremdleistung message only for Fremdleistung proposals, but removes
		/// the row and updates the total in every case.
		/// </summary>
		private void FremdleistungGelöschtMeldung(ListViewItem LVI, Einkaufsvorschlag Vorschlag, string CaptionTranslated)
		{
			if (Vorschlag.IsFremdleistung)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Fremdleistung des verknüpften Fertigungsauftrages wurde bereits gelöscht."), CaptionTranslated, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			lvBedarf.Items.Remove(LVI);
			UpdateGesamtWert();
		}

		/// <summary>
		/// Records the proposal's supplier ID when it is not zero, then lets the proposal pass if
		/// no supplier is chosen or if DatensatzToolkit.Vergleich finds the chosen supplier equal
		/// to the proposal's.
		/// </summary>
		private bool LieferantFilterTest(Einkaufsvorschlag EinkaufVorschlag)
		{
			if (EinkaufVorschlag.LieferantID != 0)
			{
				lieferantenIDs.Add(EinkaufVorschlag.LieferantID);
			}
			if (tbLieferant.Tag != null)
			{
				return DatensatzToolkit.Vergleich(tbLieferant.Tag as Lieferant, EinkaufVorschlag.Lieferant);
			}
			return true;
		}

		/// <summary>
		/// Deletes the selected proposals after one confirmation. With one row, the question says a
		/// fixed proposal is deleted and any other is hidden, and a Fremdleistung adds the number
		/// of its linked production order. Each proposal is deleted and its row removed one after
		/// another, with the total updated after each.
		/// </summary>
		protected override void Löschen()
		{
			if (lvBedarf.SelectedItems.Count <= 0)
			{
				return;
			}
			ListViewItem[] markierteItems = new ListViewItem[lvBedarf.SelectedItems.Count];
			lvBedarf.SelectedItems.CopyTo(markierteItems, 0);
			string frage = Sprachtools.Translate("Sind Sie sicher, dass die Einkaufsvorschläge gelöscht werden sollen?");
			if (markierteItems.Length == 1)
			{
				Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)markierteItems[0].Tag;
				frage = ((!einkaufsvorschlag.Permanent) ? Sprachtools.Translate("Sind Sie sicher, dass der Einkaufsvorschlag ausgeblendet werden soll?") : Sprachtools.Translate("Sind Sie sicher, dass der Einkaufsvorschlag gelöscht werden soll?"));
				if (einkaufsvorschlag.IsFremdleistung)
				{
					frage = frage + "\r\n" + Sprachtools.Translate("Er ist mit einer Fremdleistung in {0} verknüpft.", new object[1] { einkaufsvorschlag.LoadFAnummer() });
				}
			}
			if (MessageBox.Show(this, frage, Sprachtools.Translate("Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
			{
				return;
			}
			foreach (ListViewItem lvi in markierteItems)
			{
				((Einkaufsvorschlag)lvi.Tag).Delete();
				lvBedarf.Items.Remove(lvi);
				UpdateGesamtWert();
			}
		}

		/// <summary>
		/// Creates a proposal by hand, marked fixed, with store splitting as currently set. On OK
		/// it is saved, and it appears only if it passes the current supplier and order filters, so
		/// a saved proposal can stay out of view. On cancel the new proposal is deleted again.
		/// </summary>
		protected override void Neu()
		{
			Einkaufsvorschlag einkaufsvorschlag = new Einkaufsvorschlag(true, cbLagersplitten.Checked);
			using (BestellvorschlagDialog bestellvorschlagDialog = new BestellvorschlagDialog(einkaufsvorschlag))
			{
				if (bestellvorschlagDialog.ShowDialog(this) == DialogResult.OK)
				{
					einkaufsvorschlag.Save();
					// Sets the linked-document flags for the current order selection before the
					// new row is filtered.
					Auftragsfiltervorbereiten();
					ListViewItem lvi = CreateListViewItem(einkaufsvorschlag);
					if (lvi != null)
					{
						lvBedarf.Items.Add(lvi);
					}
					UpdateGesamtWert();
				}
				else
				{
					einkaufsvorschlag.Delete();
				}
			}
		}

		/// <summary>
		/// A full refresh also empties the three order dictionaries, so the order picker shows only
		/// orders of this load. Anzeigen on its own keeps them and only adds to them.
		/// </summary>
		protected override void Neuladen()
		{
			dictPPSAufträge.Clear();
			dictWaWiAufträge.Clear();
			dictWaWiPPSAufträge.Clear();
			Anzeigen();
		}

		private void Preisanfrage(bool MitNullSchranke)
		{
			// Preisanfrage stores a Preisanfrage: only with the mask's right to make new documents
			if (!PermSet.New)
			{
				return;
			}
			Währung.CacheDataFromDB_Währung = true;
			try
			{
				BelegErzeugen(BelegTyp.Preisanfrage, MitNullSchranke);
			}
			finally
			{
				Währung.CacheDataFromDB_Währung = false;
			}
		}

		/// <summary>
		/// Opens the price finder for the single selected proposal, working with the proposal's
		/// article or else the article behind its supplier article. The quantity passed is in
		/// purchase units, MengeVK divided by the factor; 120 with factor 12 gives 10. Errors in
		/// the whole process are reported, not thrown.
		/// </summary>
		private void Preisvergleich()
		{
			try
			{
				if (lvBedarf.SelectedItems.Count != 1)
				{
					return;
				}
				ListViewItem lvi = lvBedarf.SelectedItems[0];
				if (lvi.Tag is Einkaufsvorschlag einkaufsvorschlag)
				{
					WaWi.Artikel.Artikelstamm.Artikel artikel = einkaufsvorschlag.Artikel;
					if (artikel == null && einkaufsvorschlag.Lieferantenartikel != null)
					{
						artikel = einkaufsvorschlag.Lieferantenartikel.Artikel;
					}
					RabattCollection staffelpreise = new RabattCollection();
					staffelpreise = ((artikel != null) ? RabattCollection.EinkaufArtikelStaffelpreise(artikel) : RabattCollection.EinkaufKatalogartikelStaffelpreise(einkaufsvorschlag.Lieferantenartikel));
					if (staffelpreise.Rabatte.Length == 0)
					{
						MessageBox.Show(this, Sprachtools.Translate("Für den Bestellvorschlag sind keine Preise vorhanden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						using (PreisfindungsDialog preisfindungsDialog = new PreisfindungsDialog(staffelpreise, null, einkaufsvorschlag.MengeVK / einkaufsvorschlag.FaktorEkZuLagerZurBerechnung, false, User.Current.Mandant.Währung, false, !user.GetBoolValue(typeof(PreisfindungsControl), "WaWi/Artikel/Ungueltige Preise ausblenden", true), einkaufsvorschlag))
						{
							if (preisfindungsDialog.ShowDialog(this) == DialogResult.OK)
							{
								decimal mengeProPreis = 0m;
								decimal faktor = 0m;
								// Choosing a catalogue price switches the proposal to that
								// catalogue article and its supplier, and the stock article is
								// dropped. Without a chosen scale price, the stock article's price
								// unit and factor are used.
								if (preisfindungsDialog.GewählteStaffel != null)
								{
									Lieferantenkatalog gewählteStaffel = preisfindungsDialog.GewählteStaffel;
									einkaufsvorschlag.Lieferant = gewählteStaffel.Lieferant;
									einkaufsvorschlag.Artikelnummer = gewählteStaffel.Bestellnummer;
									einkaufsvorschlag.Bemerkungen = gewählteStaffel.Bemerkungen;
									einkaufsvorschlag.Bez1 = gewählteStaffel.Bezeichnung1;
									einkaufsvorschlag.Bez2 = gewählteStaffel.Bezeichnung2;
									einkaufsvorschlag.Lieferantenartikel = gewählteStaffel;
									einkaufsvorschlag.Artikel = null;
									mengeProPreis = preisfindungsDialog.GewählteStaffel.MengeProPreis;
									faktor = preisfindungsDialog.GewählteStaffel.FaktorEkZuLagerZurBerechnung;
								}
								else
								{
									mengeProPreis = artikel.BasisArtikel.EKMenge;
									faktor = artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
								}
								// Net unit price per stock unit: price 50 minus discount 5 over 10
								// per price and factor 2 gives 45 / 10 / 2 = 2.25. A surcharge or
								// discount factor of 0.9 gives Rabatt 10.
								einkaufsvorschlag.EKP = (preisfindungsDialog.EinzelpreisOhneRabatte - preisfindungsDialog.RabattAbsolut) / mengeProPreis / faktor;
								einkaufsvorschlag.Rabatt = (1m - preisfindungsDialog.ZuUndAbschlagsfaktor) * 100m;
								// Marked fixed, the proposal sorts to the top on the next load,
								// and UpdateListViewItem no longer recalculates its price.
								einkaufsvorschlag.Permanent = true;
								try
								{
									einkaufsvorschlag.Save();
									UpdateListViewItem(lvBedarf.SelectedItems[0], einkaufsvorschlag);
								}
								catch (Exception ex)
								{
									if (!einkaufsvorschlag.IsFremdleistung)
									{
										ZephirEvents.Notification(ex.Message);
									}
									else
									{
										FremdleistungGelöschtMeldung(lvi, einkaufsvorschlag, Sprachtools.Translate("Preisvergleich"));
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Takes copy, discard and save off the base toolbar and inserts the four list actions from
		/// position 4 on; the delegate button is added only with a PPS licence. The positions count
		/// on the base toolbar's item order.
		/// </summary>
		private void SetupMenu()
		{
			toolStripBase.Items.Remove(tsKopieren);
			toolStripBase.Items.Remove(tsVerwerfen);
			toolStripBase.Items.Remove(tsSpeichern);
			toolStripBase.Items.Insert(4, tsPreisvergleich);
			toolStripBase.Items.Insert(5, tsPreisanfrage);
			toolStripBase.Items.Insert(6, tsBestellen);
			if (PPSLizenz)
			{
				toolStripBase.Items.Insert(7, tsDelegieren);
			}
		}

		/// <summary>
		/// The filters of this list without a record (it has no edit mode) stay open after the base has protected the fields on
		/// load; the order and supplier fields are filled by their buttons, the delegated articles' filter needs the PPS licence.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetEditable(focusableGroupBox1, true);
			tbAuftrag.Protected = tbLieferant.Protected = true;
			cbDelegierteAusblenden.Protected = !PPSLizenz;
		}

		/// <summary>
		/// The form holds no record of its own, so the base class always gets true here and is
		/// never asked to save anything.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			return true;
		}

		/// <summary>
		/// The toolbar state follows the first selected row. Price comparison needs an article or
		/// supplier article, and delegating needs a production article.
		/// </summary>
		protected override void UpdateButtons()
		{
			Einkaufsvorschlag einkaufsvorschlag = ((lvBedarf.SelectedItems.Count != 0) ? ((Einkaufsvorschlag)lvBedarf.SelectedItems[0].Tag) : null);
			tsLöschen.Enabled = einkaufsvorschlag != null;
			tsBearbeiten.Enabled = einkaufsvorschlag != null;
			tsPreisanfrage.Enabled = einkaufsvorschlag != null && PermSet.New;
			tsBestellen.Enabled = einkaufsvorschlag != null && PermSet.New;
			// the list's Bestellen and Preisanfrage items: lit only with the right their buttons ask
			if (miBestellen != null)
			{
				miBestellen.Enabled = miBestellenSchranke.Enabled = miPreisanfrage.Enabled = miPreisanfrageSchranke.Enabled = PermSet.New;
			}
			tsPreisvergleich.Enabled = einkaufsvorschlag != null && (einkaufsvorschlag.Artikel != null || einkaufsvorschlag.Lieferantenartikel != null);
			tsDelegieren.Enabled = einkaufsvorschlag != null && einkaufsvorschlag.Artikel != null && einkaufsvorschlag.Artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel;
		}

		/// <summary>
		/// Total of GesamtwertVkEinheitInMW over all rows, each Tag being cast to a proposal. The
		/// selection handler shows a different sum (price times quantity), so the box holds
		/// whichever of the two ran last.
		/// </summary>
		private void UpdateGesamtWert()
		{
			decimal gesamtwert = default(decimal);
			foreach (ListViewItem item in lvBedarf.Items)
			{
				Einkaufsvorschlag einkaufsvorschlag = item.Tag as Einkaufsvorschlag;
				gesamtwert += einkaufsvorschlag.GesamtwertVkEinheitInMW;
			}
			tbGesamtwert.Value = gesamtwert;
		}

		/// <summary>
		/// Draws one proposal into its row and fills in the delivery date and price when they are
		/// missing. The article's EKP cache is on while the price is worked out and is switched off
		/// in the outer finally for any proposal with an article.
		/// </summary>
		private void UpdateListViewItem(ListViewItem LVI, Einkaufsvorschlag EinkaufVorschlag)
		{
			try
			{
				// Without a delivery date, the order conditions are matched with the proposal's
				// purchase orders. A purchase order not used yet, due no later than the condition
				// and for at least its quantity, is marked used; every other purchase order
				// scanned sets the delivery date to the condition's date. Example: a condition for
				// 5 on day 10 and an order for 5 on day 8 leave the date empty, while an order for
				// 3 sets day 10. Once a date is set, only earlier conditions are looked at.
				if (EinkaufVorschlag.Lieferfrist == null)
				{
					List<ArtikelBestandsbedingung> bestellungen = EinkaufVorschlag.Bestellungen;
					List<int> verwendeteBestellungen = new List<int>();
					foreach (ArtikelBestandsbedingung auftrag in EinkaufVorschlag.Aufträge)
					{
						if (EinkaufVorschlag.Lieferfrist != null && !(auftrag.Lieferfrist < EinkaufVorschlag.Lieferfrist))
						{
							continue;
						}
						for (int i = 0; i < bestellungen.Count; i++)
						{
							ArtikelBestandsbedingung bestellung = bestellungen[i];
							if (!verwendeteBestellungen.Contains(i) && bestellung.Lieferfrist <= auftrag.Lieferfrist && bestellung.Menge >= auftrag.Menge)
							{
								verwendeteBestellungen.Add(i);
							}
							else
							{
								EinkaufVorschlag.Lieferfrist = auftrag.Lieferfrist;
							}
						}
					}
				}
				// Proposals that are not fixed keep a non-zero EKP. Otherwise they take the
				// article's EKP divided by its price unit and factor: 30 over 10 and 3 gives 1,
				// rounded to the setup's price decimals. A zero divisor throws and leaves EKP
				// unchanged.
				if (!EinkaufVorschlag.Permanent && EinkaufVorschlag.Artikel != null)
				{
					EinkaufVorschlag.Artikel.BasisArtikel.CacheEKP = true;
					try
					{
						decimal ekp = 0m;
						ekp = ((!(EinkaufVorschlag.EKP == 0m)) ? EinkaufVorschlag.EKP : ((!(EinkaufVorschlag.Artikel.EKP == 0m)) ? (EinkaufVorschlag.Artikel.EKP / EinkaufVorschlag.Artikel.BasisArtikel.EKMenge / EinkaufVorschlag.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung) : 0m));
						EinkaufVorschlag.EKP = FMath.Round(ekp, WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS);
					}
					catch (DivideByZeroException)
					{
					}
				}
				string artikelnummer = EinkaufVorschlag.Artikelnummer;
				// Per-cell colors and fonts only show when the row style is switched off for its
				// cells.
				LVI.UseItemStyleForSubItems = false;
				LVI.SubItems[chArtikelnummer.Index].Text = artikelnummer;
				bool mengeNull = EinkaufVorschlag.MengeVK == 0m;
				// Color order: handed-over proposals in olive, zero quantities grey, everything
				// else standard.
				if (EinkaufVorschlag.Ausgegraut)
				{
					foreach (ListViewItem.ListViewSubItem subItem in LVI.SubItems)
					{
						subItem.ForeColor = colorDelegiert;
					}
				}
				else if (mengeNull)
				{
					foreach (ListViewItem.ListViewSubItem subItem in LVI.SubItems)
					{
						subItem.ForeColor = colorGrau;
					}
				}
				else
				{
					foreach (ListViewItem.ListViewSubItem subItem in LVI.SubItems)
					{
						subItem.ForeColor = colorStandard;
					}
				}
				// Type column: "A" by default, "K" for a catalogue article, and "P" or "P (LB)"
				// for a production article depending on Lagerbestellung. A Fremdleistung replaces
				// all of it with "FL (Fix)", and any other fixed proposal gets "(Fix)" added.
				string artikelArt = Sprachtools.Translate("A ");
				if (EinkaufVorschlag.Lieferantenartikel != null)
				{
					artikelArt = Sprachtools.Translate("K ");
				}
				else if (EinkaufVorschlag.Artikel != null && EinkaufVorschlag.Artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel)
				{
					artikelArt = ((EinkaufVorschlag.postyp == PositionsTyp.Lagerbestellung) ? Sprachtools.Translate("P (LB)") : Sprachtools.Translate("P "));
				}
				if (EinkaufVorschlag.IsFremdleistung)
				{
					artikelArt = Sprachtools.Translate("FL (Fix)");
				}
				else if (EinkaufVorschlag.Permanent)
				{
					artikelArt += Sprachtools.Translate("(Fix)");
				}
				decimal faktorEkZuLagerZurBerechnung = EinkaufVorschlag.FaktorEkZuLagerZurBerechnung;
				LVI.SubItems[chArt.Index].Text = artikelArt;
				LVI.SubItems[chBezeichnung.Index].Text = (EinkaufVorschlag.Artikel != null) ? EinkaufVorschlag.Artikel.Bezeichnung : EinkaufVorschlag.Bez1;
				LVI.SubItems[chBezeichnung2.Index].Text = (EinkaufVorschlag.Artikel != null) ? EinkaufVorschlag.Artikel.Beschreibung : EinkaufVorschlag.Bez2;
				LVI.SubItems[chBestellmenge.Index].Text = Format.Menge(EinkaufVorschlag.MengeVK);
				// Quantity in purchase units with nks decimals: MengeVK 24 with factor 12 and nks
				// 2 gives 2 shown with two decimals in the current culture.
				LVI.SubItems[chBestellmengeEK.Index].Text = (EinkaufVorschlag.MengeVK / faktorEkZuLagerZurBerechnung).ToString("n" + nks);
				// When the limit quantity is larger, both quantities are shown as "quantity /
				// limit quantity". A zero quantity then turns the whole row grey, even a
				// handed-over one.
				if (EinkaufVorschlag.MengeVK < EinkaufVorschlag.MengeVKMitSchranke)
				{
					ListViewItem.ListViewSubItem bestellmengeItem = LVI.SubItems[chBestellmenge.Index];
					bestellmengeItem.Text = bestellmengeItem.Text + " / " + Format.Menge(EinkaufVorschlag.MengeVKMitSchranke);
					ListViewItem.ListViewSubItem bestellmengeEKItem = LVI.SubItems[chBestellmengeEK.Index];
					bestellmengeEKItem.Text = bestellmengeEKItem.Text + " / " + (EinkaufVorschlag.MengeVKMitSchranke / faktorEkZuLagerZurBerechnung).ToString("n" + nks);
					if (EinkaufVorschlag.MengeVK == 0m)
					{
						foreach (ListViewItem.ListViewSubItem subItem in LVI.SubItems)
						{
							subItem.ForeColor = colorGrau;
						}
					}
				}
				// The raw decimals go into the cells' Tag, where Bearbeiten reads them; the bold
				// font is set again on every redraw.
				LVI.SubItems[chBestellmenge.Index].Tag = EinkaufVorschlag.MengeVK;
				LVI.SubItems[chBestellmenge.Index].Font = new Font(LVI.SubItems[chBestellmenge.Index].Font, FontStyle.Bold);
				LVI.SubItems[chBestellmengeEK.Index].Tag = EinkaufVorschlag.MengeVK / faktorEkZuLagerZurBerechnung;
				LVI.SubItems[chBestellmengeEK.Index].Font = new Font(LVI.SubItems[chBestellmengeEK.Index].Font, FontStyle.Bold);
				LVI.SubItems[chEinheit.Index].Text = EinkaufVorschlag.Einheit;
				LVI.SubItems[chEinheitEK.Index].Text = EinkaufVorschlag.EKEinheit;
				LVI.SubItems[chLieferant.Index].Text = EinkaufVorschlag.Lieferantenbez;
				LVI.SubItems[chWährung.Index].Text = EinkaufVorschlag.währungskürzel;
				LVI.SubItems[chBestand.Index].Text = Format.Menge(EinkaufVorschlag.Bestand);
				LVI.SubItems[chVerfügt.Index].Text = Format.Menge(EinkaufVorschlag.Verfügt);
				LVI.SubItems[chReserviert.Index].Text = Format.Menge(EinkaufVorschlag.Reserviert);
				LVI.SubItems[chMin.Index].Text = Format.Menge(EinkaufVorschlag.MinBestand);
				LVI.SubItems[chNorm.Index].Text = Format.Menge(EinkaufVorschlag.NormBestand);
				LVI.SubItems[chMax.Index].Text = Format.Menge(EinkaufVorschlag.MaxBestand);
				LVI.SubItems[chBestellt.Index].Text = Format.Menge(EinkaufVorschlag.Bestellt);
				LVI.SubItems[chInProduktion.Index].Text = Format.Menge(EinkaufVorschlag.Produziert);
				// Last purchase price per unit: the catalogue list price per price quantity, or
				// else the article's last price over its price unit, falling back to its EKP when
				// the last price is zero.
				if (EinkaufVorschlag.Lieferantenartikel != null)
				{
					LVI.SubItems[chLetzterEK.Index].Text = Format.NKSMinAnzeige(EinkaufVorschlag.Lieferantenartikel.Listenpreis / EinkaufVorschlag.Lieferantenartikel.MengeProPreis);
				}
				else if (EinkaufVorschlag.Artikel != null)
				{
					LVI.SubItems[chLetzterEK.Index].Text = (EinkaufVorschlag.Artikel.LetzterEKP == 0m) ? Format.NKSMinAnzeige(EinkaufVorschlag.Artikel.EKP / EinkaufVorschlag.Artikel.BasisArtikel.EKMenge) : Format.NKSMinAnzeige(EinkaufVorschlag.Artikel.LetzterEKP / EinkaufVorschlag.Artikel.BasisArtikel.EKMenge);
				}
				LVI.SubItems[chEKP.Index].Text = Format.NKSMinAnzeige(EinkaufVorschlag.EKPvkEinheitInMW);
				LVI.SubItems[chLieferfrist.Index].Text = (EinkaufVorschlag.Lieferfrist == null) ? "" : Format.Date(EinkaufVorschlag.Lieferfrist);
				LVI.SubItems[chGesamtpreis.Index].Text = Format.NKSMinAnzeige(EinkaufVorschlag.GesamtwertVkEinheitInMW);
				LVI.SubItems[chLager.Index].Text = (EinkaufVorschlag.Lager == null) ? "" : EinkaufVorschlag.Lager.FullName;
				LVI.SubItems[chABC.Index].Text = (EinkaufVorschlag.Artikel != null) ? EinkaufVorschlag.Artikel.ABCTypDisposition : "";
			}
			finally
			{
				if (EinkaufVorschlag.Artikel != null)
				{
					EinkaufVorschlag.Artikel.BasisArtikel.CacheEKP = false;
				}
			}
		}

		/// <summary>
		/// Shows the row count, or the number of marked rows while anything is selected.
		/// </summary>
		private void UpdatePositionenLabel()
		{
			if (lvBedarf.SelectedItems.Count == 0)
			{
				laPositionen.Text = Sprachtools.Translate("Gefundene Datensätze: {0}", new object[1] { lvBedarf.Items.Count });
				return;
			}
			laPositionen.Text = Sprachtools.Translate("Markierte Einträge: {0}", new object[1] { lvBedarf.SelectedItems.Count });
		}

		/// <summary>
		/// Loads all proposals for the current filters and the search text, for every article and
		/// store plan. The supplier caches are cleared first. Every proposal's order data is filed
		/// before any row is filtered, so the order picker also lists orders of proposals the
		/// filters then hide. Proposals with article number "0" are skipped in both passes.
		/// </summary>
		private void VerfügteArtikelFinden()
		{
			Bestellvorschläge bestellvorschläge = new Bestellvorschläge();
			ArtikelBedarfsAlgorithmus algorithmus = (ArtikelBedarfsAlgorithmus)((ComboBox)cobAuswertungsart).SelectedItem;
			bool mitAbrufaufträgen = cbMitAbrufaufträgen.Checked;
			bool mitAbrufbestellungen = cbMitAbrufbestellungen.Checked;
			bool usePPSLicence = true;
			bool direktartikelAnzeigen = cbDirektartikelAnzeigen.Checked;
			bool artikelOhneLagerführungAnzeigen = cbAuchOhneLagerpflege.Checked;
			bool produktionsartikelAnzeigen = cbProduktionsartikelAnzeigen.Checked;
			bool lbsAnzeigen = cbLBSAnzeigen.Checked;
			bool showDelegatedArticles = cbDelegierteAusblenden.Checked;
			bool bestandslimit = cbMitBestandslimit.Checked;
			bool nurCArtikelAnzeigen = cbNurCARtikel.Checked;
			Kategorie artikelkategorie = ucArtikelkategorie.Kategorie;
			int tageVorDatum = cbNurArtikelBisDatum.Checked ? dateBenötigtBis.Value.Subtract(dbConn.GetDate()).Days : (-1);
			ICollection vorschläge = bestellvorschläge.BestellvorschlägeLaden(algorithmus, mitAbrufaufträgen, mitAbrufbestellungen, usePPSLicence, direktartikelAnzeigen, artikelOhneLagerführungAnzeigen, produktionsartikelAnzeigen, lbsAnzeigen, showDelegatedArticles, bestandslimit, nurCArtikelAnzeigen, artikelkategorie, tageVorDatum, 0, false, 0, ((Control)tbSuche).Text, ((CheckBox)cbLagersplitten).Checked);
			dictLieferanten.Clear();
			lieferantenIDs.Clear();
			foreach (Einkaufsvorschlag vorschlag in vorschläge)
			{
				if (vorschlag.Artikelnummer != "0")
				{
					Auftragsdatenfüllen(vorschlag);
				}
			}
			// Must run after the order data is filed and before the rows are filtered, so the
			// document flags match the current order selection.
			Auftragsfiltervorbereiten();
			foreach (Einkaufsvorschlag anzuzeigenderVorschlag in vorschläge)
			{
				if (anzuzeigenderVorschlag.Artikelnummer != "0")
				{
					CreateListViewItem(anzuzeigenderVorschlag);
				}
			}
		}

		/// <summary>
		/// Lets the user pick orders from those gathered by the last load, which must have run
		/// first. On OK the selection goes into tbAuftrag.Tag, and an empty selection clears the
		/// text. Neuladen then rebuilds the dictionaries and the list; with automatic search, the
		/// text change also starts the delay timer for one more load.
		/// </summary>
		private void buAuftrag_Click(object sender, EventArgs e)
		{
			if (nochNichtAktualisiert)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Auftragsliste steht noch nicht zur Verfügung, da noch nicht nach Artikeln gesucht wurde.\nBitte wählen Sie in der Bedarfsliste zunächst den Menüeintrag 'Auswerten'."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			List<ArtikelBestandsbedingung> waWiAufträge = new List<ArtikelBestandsbedingung>();
			List<ArtikelBestandsbedingung> ppsAufträge = new List<ArtikelBestandsbedingung>();
			using (AuftragSuchListeDlg auftragSuchListeDlg = new AuftragSuchListeDlg())
			{
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Auftragsliste wird geladen..."));
				try
				{
					foreach (ArtikelBestandsbedingung waWiAuftrag in dictWaWiAufträge.Values)
					{
						waWiAufträge.Add(waWiAuftrag);
					}
					foreach (ArtikelBestandsbedingung ppsAuftrag in dictPPSAufträge.Values)
					{
						ppsAufträge.Add(ppsAuftrag);
					}
					auftragSuchListeDlg.Laden(waWiAufträge.ToArray(), ppsAufträge.ToArray(), dictWaWiPPSAufträge);
				}
				finally
				{
					ProgressDialogAsync.DisposeProgressbar();
				}
				if (auftragSuchListeDlg.ShowDialog(this) == DialogResult.OK)
				{
					tbAuftrag.Tag = auftragSuchListeDlg.Auftrag;
					tbAuftrag.Text = ((auftragSuchListeDlg.Auftrag == null || auftragSuchListeDlg.Auftrag.Count == 0) ? "" : (auftragSuchListeDlg.Auftragsnummer + " " + auftragSuchListeDlg.Geschäftspartner));
					Neuladen();
				}
			}
		}

		/// <summary>
		/// The dialog's result is not checked: the two search options are copied back however it
		/// closes.
		/// </summary>
		private void buErwSuchEinst_Click(object sender, EventArgs e)
		{
			using (FormErweiterteEinstellungenDialog formErweiterteEinstellungenDialog = new FormErweiterteEinstellungenDialog())
			{
				formErweiterteEinstellungenDialog.SucheBeimStart = sucheBeimStart;
				formErweiterteEinstellungenDialog.AutomatischeSuche = autoSuche;
				formErweiterteEinstellungenDialog.ShowDialog(this);
				sucheBeimStart = formErweiterteEinstellungenDialog.SucheBeimStart;
				autoSuche = formErweiterteEinstellungenDialog.AutomatischeSuche;
			}
		}

		/// <summary>
		/// Picks the supplier filter. Before the first load, the global supplier list can be used
		/// instead. Afterwards, the suppliers of the collected IDs are loaded once each into the
		/// cache, and one that cannot be loaded is left out without a message. A null choice clears
		/// the filter, and the list is reloaded without clearing the order dictionaries.
		/// </summary>
		private void buLieferant_Click(object sender, EventArgs e)
		{
			if (nochNichtAktualisiert)
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Die gefilterte Liste der Lieferanten steht noch nicht zur Verfügung, da noch nicht nach Artikeln gesucht wurde.\nklicken Sie auf 'OK', wenn Sie stattdessen einen Lieferanten aus der globalen Liste auswählen möchten."), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
				{
					using (LieferantenFormular lieferantenFormular = new LieferantenFormular(LieferantenTyp.Lieferant, true, ""))
					{
						if (lieferantenFormular.ShowDialog(this) == DialogResult.OK && lieferantenFormular.AusgewählterLieferant != null)
						{
							tbLieferant.Tag = lieferantenFormular.AusgewählterLieferant;
							tbLieferant.Text = lieferantenFormular.AusgewählterLieferant.Firmenname;
							Anzeigen();
						}
					}
				}
				return;
			}
			using (LieferantenSuchListeDlg lieferantenSuchListeDlg = new LieferantenSuchListeDlg())
			{
				List<Lieferant> lieferanten = new List<Lieferant>();
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lieferantenliste wird geladen..."));
				try
				{
					foreach (int lieferantenID in lieferantenIDs)
					{
						if (dictLieferanten[lieferantenID] != null)
						{
							continue;
						}
						try
						{
							dictLieferanten.Add(lieferantenID, new Lieferant(lieferantenID));
						}
						catch
						{
						}
					}
					foreach (Lieferant lieferant in dictLieferanten.Values)
					{
						lieferanten.Add(lieferant);
					}
					lieferantenSuchListeDlg.Laden(lieferanten.ToArray());
				}
				finally
				{
					ProgressDialogAsync.DisposeProgressbar();
				}
				if (lieferantenSuchListeDlg.ShowDialog(this) == DialogResult.OK)
				{
					tbLieferant.Tag = lieferantenSuchListeDlg.Lieferant;
					tbLieferant.Text = ((lieferantenSuchListeDlg.Lieferant == null) ? "" : (lieferantenSuchListeDlg.Lieferant.Nummer + " " + lieferantenSuchListeDlg.Lieferant.Firmenname));
					Anzeigen();
				}
			}
		}

		/// <summary>
		/// Like the other filter handlers below, this reloads only with automatic search; otherwise
		/// the new setting is used at the next manual refresh.
		/// </summary>
		private void cbAuchOhneLagerpflege_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbBestellungAuftrag_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbDelegierteAusblenden_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbDirektartikelAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbLagersplitten_CheckedChanged(object sender, EventArgs e)
		{
			// The store column's title changes with splitting at once, even before the next load.
			chLager.Text = cbLagersplitten.Checked ? Sprachtools.Translate("Lager") : Sprachtools.Translate("Standardlager");
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbLBSAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbMitAbrufaufträgen_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbMitAbrufbestellungen_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbMitBestandslimit_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbNurArtikelBisDatum_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbNurArtikelVorVorlaufAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbNurCARtikel_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbProduktionsartikelAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cbStücklistenAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cobAuftrag_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cobAuswertungsart_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void cobLieferant_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		/// <summary>
		/// Leave fires before Validating, so a date in the past is raised to the database date
		/// before the reload below.
		/// </summary>
		private void dateBenötigtBis_Leave(object sender, EventArgs e)
		{
			if (dateBenötigtBis.Value < dbConn.GetDate())
			{
				dateBenötigtBis.Value = dbConn.GetDate();
			}
		}

		private void dateBenötigtBis_Validating(object sender, CancelEventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}

		private void lvBedarf_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// Besides buttons and label, the total box shows EKPvkEinheitInMW times MengeVK summed
		/// over the selection, or over all rows when nothing is selected. Example: 2.50 x 4 and
		/// 1.00 x 10 give 20.00.
		/// </summary>
		private void lvBedarf_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
			UpdatePositionenLabel();
			ListViewItemsBase items = (lvBedarf.SelectedItems.Count == 0) ? (ListViewItemsBase)lvBedarf.Items : (ListViewItemsBase)lvBedarf.SelectedItems;
			decimal gesamtwert = default(decimal);
			foreach (ListViewItem item in items)
			{
				Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)item.Tag;
				gesamtwert += einkaufsvorschlag.EKPvkEinheitInMW * einkaufsvorschlag.MengeVK;
			}
			tbGesamtwert.Value = gesamtwert;
		}

		/// <summary>
		/// The menu entries follow the toolbar button's state; Bestellen checks the right once more
		/// itself.
		/// </summary>
		private void miBestellen_Click(object sender, EventArgs e)
		{
			if (tsBestellen.Enabled)
			{
				Bestellen(mitNullSchranke: false);
			}
		}

		private void miBestellenSchranke_Click(object sender, EventArgs e)
		{
			if (tsBestellen.Enabled)
			{
				Bestellen(mitNullSchranke: true);
			}
		}

		/// <summary>
		/// Opens the supplier catalogue for the selected row's article with its supplier, asking
		/// for a supplier when the proposal has none. Without a supplier a warning appears, and
		/// without a stock article nothing opens. The row is redrawn after the catalogue closes.
		/// </summary>
		private void miKatalogartikelAnlegen_Click(object sender, EventArgs e)
		{
			if (tsPreisvergleich.Enabled && lvBedarf.SelectedItems.Count == 1)
			{
				ListViewItem lvi = lvBedarf.SelectedItems[0];
				Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)lvi.Tag;
				Aktualisiere(einkaufsvorschlag, lvi, Warnen: true);
				Lieferant lieferant = null;
				if (einkaufsvorschlag.Lieferant == null)
				{
					using (LieferantenFormular lieferantenFormular = new LieferantenFormular(LieferantenTyp.Lieferant, true, ""))
					{
						if (lieferantenFormular.ShowDialog(this) == DialogResult.OK)
						{
							lieferant = lieferantenFormular.AusgewählterLieferant;
						}
					}
				}
				else
				{
					lieferant = einkaufsvorschlag.Lieferant;
				}
				if (lieferant == null)
				{
					MessageBox.Show(this, Sprachtools.Translate("Kein Katalogartikel ohne Lieferanten möglich!"), Sprachtools.S_Warnung);
					return;
				}
				LieferantenkatalogFormular katalogFormular = null;
				if (einkaufsvorschlag.Artikel != null)
				{
					katalogFormular = new LieferantenkatalogFormular(User.Current, lieferant, einkaufsvorschlag.Artikel);
				}
				else
				{
					return;
				}
				using (katalogFormular)
				{
					katalogFormular.Owner = this;
					katalogFormular.ShowDialog(this);
					UpdateListViewItem(lvi, einkaufsvorschlag);
				}
			}
		}

		private void miPreisanfrage_Click(object sender, EventArgs e)
		{
			if (tsPreisanfrage.Enabled)
			{
				Preisanfrage(MitNullSchranke: false);
			}
		}

		private void miPreisanfrageSchranke_Click(object sender, EventArgs e)
		{
			if (tsPreisanfrage.Enabled)
			{
				Preisanfrage(MitNullSchranke: true);
			}
		}

		/// <summary>
		/// Opens the stock article of the selected proposal when its ArtikelID is above 1, and
		/// refreshes the row before and after, since editing the article can change or cover the
		/// demand.
		/// </summary>
		private void miStammartikelBearbeiten_Click(object sender, EventArgs e)
		{
			if (tsPreisvergleich.Enabled && lvBedarf.SelectedItems.Count == 1)
			{
				ListViewItem lvi = lvBedarf.SelectedItems[0];
				Einkaufsvorschlag einkaufsvorschlag = (Einkaufsvorschlag)lvi.Tag;
				if (einkaufsvorschlag != null)
				{
					Aktualisiere(einkaufsvorschlag, lvi, Warnen: true);
					if (einkaufsvorschlag.ArtikelID > 1)
					{
						using (ArtikelFormular artikelFormular = new ArtikelFormular(false, einkaufsvorschlag.Artikel.Artikelnummer, "", false, true, einkaufsvorschlag.Artikel.BasisArtikel.ID, null))
						{
							artikelFormular.ShowDialog(this);
							Aktualisiere(einkaufsvorschlag, lvi, Warnen: true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Delays a reload while the user types: every call restarts the one-shot timer, so typing
		/// "abc" quickly gives a single load one delay after the last key. The delay comes from the
		/// user profile unless Intervallsetzen asks to keep the current interval once.
		/// </summary>
		protected void OnBenutzereingabe(object sender, EventArgs e)
		{
			if (!isLoading && autoSuche)
			{
				if (suchTimer.Enabled)
				{
					suchTimer.Stop();
				}
				if (!Intervallsetzen)
				{
					suchTimer.Interval = User.Current.Profile.Suchverzögerung;
				}
				else
				{
					Intervallsetzen = false;
				}
				suchTimer.Start();
			}
		}

		/// <summary>
		/// The two article entries of the context menu follow the price comparison button's state.
		/// </summary>
		protected override void OnContextMenuAnpassen(ZephirListView lv)
		{
			if (lv != null)
			{
				miKatalogartikel.Enabled = tsPreisvergleich.Enabled;
				miStammartikelBearbeiten.Enabled = tsPreisvergleich.Enabled;
			}
		}

		/// <summary>
		/// Handles the four list buttons here and passes every other toolbar click to the base
		/// form.
		/// </summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == tsPreisanfrage)
			{
				Preisanfrage(MitNullSchranke: false);
			}
			else if (e.ClickedItem == tsBestellen)
			{
				Bestellen(mitNullSchranke: false);
			}
			else if (e.ClickedItem == tsPreisvergleich)
			{
				Preisvergleich();
			}
			else if (e.ClickedItem == tsDelegieren)
			{
				Delegieren();
			}
			else
			{
				base.OnToolstripItemClick(e);
			}
		}

		/// <summary>
		/// The focus key toggles between the list and the evaluation combo and is consumed; other
		/// keys go to the base form.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.FokusÄndern))
			{
				if (lvBedarf.Focused)
				{
					cobAuswertungsart.Focus();
				}
				else
				{
					lvBedarf.Focus();
				}
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Stopping first makes each tick a single reload; it is skipped when automatic search was
		/// switched off meanwhile or the form is loading.
		/// </summary>
		private void suchTimer_Tick(object sender, EventArgs e)
		{
			suchTimer.Stop();
			if (autoSuche && !IsLoading)
			{
				Anzeigen();
			}
		}

		private void tbAuftrag_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void tbLieferant_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void tbSuche_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void ucArtikelkategorie_AuswahlGeändert(object sender, EventArgs e)
		{
			if (autoSuche)
			{
				Anzeigen();
			}
		}
	}
}
